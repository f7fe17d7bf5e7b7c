// Stand-in for DevExpress ASP.NET controls: ASPxPageControl (tabs switched in the browser).
// The shown tab index is posted in the hidden input "<UniqueID>$active".
// Each tab's ContentControl is a normal child of the page control, so its controls get ViewState and post data.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxPageControl : WebControl, IPostBackDataHandler
    {
        private readonly TabPageCollection tabPages;
        private int activeTabIndex;

        public ASPxPageControl() { tabPages = new TabPageCollection(this); }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TabPageCollection TabPages { get { return tabPages; } }

        public int ActiveTabIndex { get { return activeTabIndex; } set { activeTabIndex = value; } }

        public TabPage ActiveTabPage
        {
            get { return activeTabIndex >= 0 && activeTabIndex < tabPages.Count ? tabPages[activeTabIndex] : null; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresControlState(this);
        }

        protected override object SaveControlState() { return new Pair(base.SaveControlState(), activeTabIndex); }

        protected override void LoadControlState(object savedState)
        {
            var p = savedState as Pair;
            if (p == null) return;
            base.LoadControlState(p.First);
            activeTabIndex = (int)p.Second;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection post)
        {
            int.TryParse(post[UniqueID + "$active"] ?? activeTabIndex.ToString(), out activeTabIndex);
            return false;
        }

        /// <summary>
        /// Switching tabs never raises a server event here, since this is empty and LoadPostData
        /// returns false; DevExpress raises ActiveTabChanged on the server after a tab change.
        /// </summary>
        void IPostBackDataHandler.RaisePostDataChangedEvent() { }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<script>function dxtcShow(id,n){var i=0,p;document.getElementById(id+'_active').value=n;" +
                    "while((p=document.getElementById(id+'_p'+i))){p.style.display=i==n?'':'none';" +
                    "document.getElementById(id+'_t'+i).style.fontWeight=i==n?'bold':'normal';i++;}}</script>");
            // Only the id and CssClass reach the outer div: Width, Height and other style
            // properties set on the control are not rendered, as they are in DevExpress.
            w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            w.AddAttribute(HtmlTextWriterAttribute.Class, ("dxtc " + CssClass).Trim());
            w.RenderBeginTag(HtmlTextWriterTag.Div);
            w.Write("<input type=\"hidden\" id=\"{0}_active\" name=\"{1}$active\" value=\"{2}\" /><div class=\"dxtc-tabs\">",
                    ClientID, UniqueID, activeTabIndex);
            for (int i = 0; i < tabPages.Count; i++)
                w.Write("<a href=\"javascript:void(0)\" id=\"{0}_t{1}\" onclick=\"dxtcShow('{0}',{1})\" style=\"margin-right:12px;font-weight:{2}\">{3}</a>",
                        ClientID, i, i == activeTabIndex ? "bold" : "normal", HttpUtility.HtmlEncode(tabPages[i].Text));
            w.Write("</div>");
            for (int i = 0; i < tabPages.Count; i++)
            {
                w.Write("<div id=\"{0}_p{1}\" class=\"dxtc-content\"{2}>", ClientID, i, i == activeTabIndex ? "" : " style=\"display:none\"");
                foreach (ContentControl c in tabPages[i].ContentCollection) c.RenderControl(w);
                w.Write("</div>");
            }
            w.RenderEndTag();
        }
    }

    public class TabPageCollection : Collection<TabPage>
    {
        private readonly ASPxPageControl owner;
        internal TabPageCollection(ASPxPageControl owner) { this.owner = owner; }

        protected override void InsertItem(int index, TabPage item)
        {
            base.InsertItem(index, item);
            item.Attach(owner, this);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class TabPage
    {
        private readonly ContentControlCollection contentCollection;
        private TabPageCollection collection;

        public TabPage() { contentCollection = new ContentControlCollection(this); }

        public string Text { get; set; }
        public int Index { get { return collection == null ? -1 : collection.IndexOf(this); } }
        internal ASPxPageControl Owner { get; private set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentControlCollection ContentCollection { get { return contentCollection; } }

        internal void Attach(ASPxPageControl owner, TabPageCollection collection)
        {
            Owner = owner;
            this.collection = collection;
            foreach (ContentControl c in contentCollection) owner.Controls.Add(c);
        }
    }

    // Content added before or after the tab joins its page control ends up in the page control's Controls.
    public class ContentControlCollection : Collection<ContentControl>
    {
        private readonly TabPage tab;
        internal ContentControlCollection(TabPage tab) { this.tab = tab; }

        protected override void InsertItem(int index, ContentControl item)
        {
            base.InsertItem(index, item);
            if (tab.Owner != null) tab.Owner.Controls.Add(item);
        }
    }

    public class ContentControl : Control { }
}
