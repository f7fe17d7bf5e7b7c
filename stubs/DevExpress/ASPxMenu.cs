// Stand-in for DevExpress ASP.NET controls: ASPxMenu (nested lists of links; items kept in ViewState).
// An item without NavigateUrl posts back with __EVENTTARGET=<UniqueID>, __EVENTARGUMENT=<item path>
// (indexes joined by '.', e.g. "0.2" = third child of the first item) and raises ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public delegate void MenuItemEventHandler(object source, MenuItemEventArgs e);

    public class MenuItemEventArgs : EventArgs
    {
        public MenuItemEventArgs(MenuItem item) { Item = item; }
        public MenuItem Item { get; private set; }
    }

    public class MenuItem
    {
        private readonly MenuItemCollection items = new MenuItemCollection();
        public MenuItem() { }
        public MenuItem(string text, string name) { Text = text; Name = name; }
        public string Text { get; set; }
        public string Name { get; set; }
        public string NavigateUrl { get; set; }
        public MenuItemCollection Items { get { return items; } }
    }

    public class MenuItemCollection : Collection<MenuItem> { }

    public class ASPxMenu : WebControl, INamingContainer, IPostBackEventHandler
    {
        private readonly MenuItemCollection items = new MenuItemCollection();

        public MenuItemCollection Items { get { return items; } }
        public event MenuItemEventHandler ItemClick;

        // ---- ViewState: items as nested object[] {Text, Name, NavigateUrl, children} ----
        private static object[] SaveItems(MenuItemCollection list)
        {
            var a = new List<object>();
            foreach (MenuItem i in list) a.Add(new object[] { i.Text, i.Name, i.NavigateUrl, SaveItems(i.Items) });
            return a.ToArray();
        }

        private static void LoadItems(MenuItemCollection list, object[] saved)
        {
            list.Clear();
            foreach (object[] s in saved)
            {
                var i = new MenuItem((string)s[0], (string)s[1]) { NavigateUrl = (string)s[2] };
                LoadItems(i.Items, (object[])s[3]);
                list.Add(i);
            }
        }

        protected override object SaveViewState() { return new Pair(base.SaveViewState(), SaveItems(items)); }

        protected override void LoadViewState(object savedState)
        {
            var p = savedState as Pair;
            if (p == null) return;
            base.LoadViewState(p.First);
            LoadItems(items, (object[])p.Second);
        }

        /// <summary>
        /// Any click on an item without NavigateUrl posts back and raises ItemClick with no
        /// AutoPostBack setting, unlike DevExpress, where the server event needs AutoPostBack or a
        /// client handler asking for server processing. A path that does not resolve raises
        /// nothing.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string argument)
        {
            MenuItem item = null;
            MenuItemCollection list = items;
            foreach (string part in argument.Split('.'))
            {
                int n;
                if (!int.TryParse(part, out n) || n < 0 || n >= list.Count) return;
                item = list[n];
                list = item.Items;
            }
            if (item != null && ItemClick != null) ItemClick(this, new MenuItemEventArgs(item));
        }

        // ---- rendering ----
        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<style>.dxm ul{list-style:none;margin:0;padding:0}.dxm>ul>li{display:inline-block;position:relative;margin-right:14px}" +
                    ".dxm li ul{display:none;position:absolute;background:#fff;border:1px solid #ccc;z-index:900;min-width:180px}" +
                    ".dxm li:hover>ul,.dxm li:focus-within>ul{display:block}.dxm li li{padding:2px 6px;white-space:nowrap}.dxm li li a{color:#000}" +
                    ".dxm li li ul{left:100%;top:0}</style>");
            w.Write("<div id=\"{0}\" class=\"dxm\">", ClientID);
            RenderItems(w, items, "");
            w.Write("</div>");
        }

        private void RenderItems(HtmlTextWriter w, MenuItemCollection list, string path)
        {
            if (list.Count == 0) return;
            w.Write("<ul>");
            for (int n = 0; n < list.Count; n++)
            {
                MenuItem i = list[n];
                string itemPath = path + n;
                string href = string.IsNullOrEmpty(i.NavigateUrl) ? Page.ClientScript.GetPostBackClientHyperlink(this, itemPath)
                    : i.NavigateUrl.StartsWith("~") ? ResolveUrl(i.NavigateUrl) : i.NavigateUrl;
                w.Write("<li><a href=\"{0}\">{1}</a>", HttpUtility.HtmlAttributeEncode(href), HttpUtility.HtmlEncode(i.Text));
                RenderItems(w, i.Items, itemPath + ".");
                w.Write("</li>");
            }
            w.Write("</ul>");
        }
    }
}
