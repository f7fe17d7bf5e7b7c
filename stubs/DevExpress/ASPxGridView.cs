// Stand-in for DevExpress ASP.NET controls: ASPxGridView (plain HTML table, no callbacks, one page).
// Names a test posts (U = the grid's UniqueID, i = visible row index as rendered in <tr data-index="i">):
//   U$focused          focused row index (set by clicking a row)
//   U$sel              one value i per ticked row check box (repeated name)
//   U$edit$<FieldName> editor of the row in edit mode
//   __EVENTTARGET=U with __EVENTARGUMENT "edit:i" (start editing row i), "update" (RowUpdating), "cancel".
// Rows carry data-key="<KeyFieldName value>"; the table's id is the ClientID.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.Web.Data;

namespace DevExpress.Web
{
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridView : WebControl, INamingContainer, IPostBackDataHandler, IPostBackEventHandler
    {
        private readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        private List<DataRow> rows;                       // snapshot taken by DataBind
        private List<string> renderedKeys = new List<string>(); // keys as last rendered (from control state)
        private List<string> selectedKeys = new List<string>();
        private string editingKey;
        private int focused;

        public ASPxGridView() { Selection = new GridViewSelection(this); }

        public string KeyFieldName { get; set; }
        public object DataSource { get; set; }
        /// <summary>
        /// PageIndex is stored and never read, so every bound row is rendered; in DevExpress it
        /// chooses which page of rows the grid shows.
        /// </summary>
        public int PageIndex { get; set; }
        public GridViewSelection Selection { get; private set; }
        public event ASPxDataUpdatingEventHandler RowUpdating;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get { return columns; } }

        public int VisibleRowCount { get { return rows != null ? rows.Count : renderedKeys.Count; } }

        public int FocusedRowIndex
        {
            get { int n = VisibleRowCount; return n == 0 ? -1 : Math.Min(focused, n - 1); }
            set { focused = value; }
        }

        public override void DataBind()
        {
            // Rows are kept only for the request that calls DataBind. On a postback without it,
            // the grid renders just the header row, and GetDataRow and GetRowValues give null.
            // DevExpress can by default still render from its rows cache.
            rows = DataRowSource.GetRows(DataSource);
            base.DataBind();
        }

        public DataRow GetDataRow(int visibleIndex)
        {
            return rows != null && visibleIndex >= 0 && visibleIndex < rows.Count ? rows[visibleIndex] : null;
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            DataRow row = GetDataRow(visibleIndex);
            return row == null ? null : row[fieldName];
        }

        public void CancelEdit() { editingKey = null; }

        internal string KeyOf(int visibleIndex)
        {
            if (rows == null) return visibleIndex < renderedKeys.Count ? renderedKeys[visibleIndex] : null;
            if (string.IsNullOrEmpty(KeyFieldName)) return visibleIndex.ToString();
            return Convert.ToString(rows[visibleIndex][KeyFieldName], CultureInfo.InvariantCulture);
        }

        internal bool IsKeySelected(string key) { return selectedKeys.Contains(key); }

        private string RenderedKey(string index)
        {
            int i;
            return int.TryParse(index, out i) && i >= 0 && i < renderedKeys.Count ? renderedKeys[i] : null;
        }

        // ---- state ----
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresControlState(this);
        }

        protected override object SaveControlState()
        {
            var keys = new List<string>();
            for (int i = 0; i < VisibleRowCount; i++) keys.Add(KeyOf(i));
            return new object[] { base.SaveControlState(), keys.ToArray(), selectedKeys.ToArray(), editingKey, focused };
        }

        protected override void LoadControlState(object savedState)
        {
            var s = savedState as object[];
            if (s == null) return;
            base.LoadControlState(s[0]);
            renderedKeys = new List<string>((string[])s[1]);
            selectedKeys = new List<string>((string[])s[2]);
            editingKey = (string)s[3];
            focused = (int)s[4];
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection post)
        {
            string f = post[UniqueID + "$focused"];
            if (f == null) return false; // grid was not in the posted form
            int.TryParse(f, out focused);
            selectedKeys.Clear();
            foreach (string i in post.GetValues(UniqueID + "$sel") ?? new string[0])
            {
                string key = RenderedKey(i);
                if (key != null && !selectedKeys.Contains(key)) selectedKeys.Add(key);
            }
            // No FocusedRowChanged or SelectionChanged server event follows, whatever was posted,
            // because this returns false and RaisePostDataChangedEvent is empty; DevExpress can
            // raise both on the server.
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent() { }

        void IPostBackEventHandler.RaisePostBackEvent(string argument)
        {
            if (argument.StartsWith("edit:")) editingKey = RenderedKey(argument.Substring(5));
            else if (argument == "cancel") CancelEdit();
            else if (argument == "update" && editingKey != null)
            {
                var e = new ASPxDataUpdatingEventArgs();
                object key = editingKey;
                for (int i = 0; i < VisibleRowCount; i++)
                    if (KeyOf(i) == editingKey && rows != null && !string.IsNullOrEmpty(KeyFieldName)) key = rows[i][KeyFieldName];
                e.Keys[KeyFieldName ?? ""] = key;
                foreach (GridViewColumn c in columns)
                {
                    var dc = c as GridViewDataColumn;
                    // NewValues holds the posted strings unconverted, and null for a field with no
                    // posted editor, where DevExpress gives values of the editor's value type.
                    if (dc != null && !dc.ReadOnly) e.NewValues[dc.FieldName] = Page.Request.Form[UniqueID + "$edit$" + dc.FieldName];
                }
                if (RowUpdating != null) RowUpdating(this, e);
                // Leaving e.Cancel false only ends edit mode here and writes nothing anywhere,
                // unlike DevExpress, which passes an uncancelled update on to its data source.
                if (!e.Cancel) CancelEdit();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.RegisterRequiresPostBack(this);
        }

        // ---- rendering ----
        private string PostBackLink(string argument)
        {
            return Page.ClientScript.GetPostBackClientHyperlink(this, argument);
        }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Context.Items.Contains("dxgv.js"))
            {
                Context.Items["dxgv.js"] = true;
                w.Write("<style>table.dxgv{border-collapse:collapse}table.dxgv td,table.dxgv th{border:1px solid #ccc;padding:2px 4px}" +
                        "table.dxgv tr.dxgvFocused{background:#cde}</style>" +
                        "<script>function dxgvFocus(tr,e){var t=tr.parentNode;while(t.tagName!='TABLE')t=t.parentNode;" +
                        "var r=t.querySelectorAll('tr[data-index]');for(var k=0;k<r.length;k++)r[k].className='';" +
                        "tr.className='dxgvFocused';document.getElementById(t.id+'_focused').value=tr.getAttribute('data-index');}</script>");
            }
            int focusedIndex = FocusedRowIndex;
            w.Write("<input type=\"hidden\" id=\"{0}_focused\" name=\"{1}$focused\" value=\"{2}\" />", ClientID, UniqueID, focusedIndex);
            w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            w.AddAttribute(HtmlTextWriterAttribute.Class, ("dxgv " + CssClass).Trim());
            AddStyleAttributes(w);
            w.RenderBeginTag(HtmlTextWriterTag.Table);
            w.Write("<tr>");
            foreach (GridViewColumn c in columns) w.Write("<th>{0}</th>", HttpUtility.HtmlEncode(c.HeaderText));
            w.Write("</tr>");
            for (int i = 0; i < VisibleRowCount && rows != null; i++)
            {
                string key = KeyOf(i);
                bool editing = key == editingKey;
                w.Write("<tr data-index=\"{0}\" data-key=\"{1}\" onclick=\"dxgvFocus(this)\"{2}>", i,
                        HttpUtility.HtmlAttributeEncode(key), i == focusedIndex ? " class=\"dxgvFocused\"" : "");
                foreach (GridViewColumn c in columns)
                {
                    w.Write("<td>");
                    var cmd = c as GridViewCommandColumn;
                    if (cmd != null) RenderCommandCell(w, cmd, i, key, editing);
                    else RenderDataCell(w, (GridViewDataColumn)c, rows[i], editing);
                    w.Write("</td>");
                }
                w.Write("</tr>");
            }
            w.RenderEndTag();
        }

        private void AddStyleAttributes(HtmlTextWriter w)
        {
            // Of the grid's style properties only Width reaches the table; Height, colors, borders
            // and fonts set on the control are not rendered, unlike DevExpress.
            if (!Width.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString(CultureInfo.InvariantCulture));
        }

        private void RenderCommandCell(HtmlTextWriter w, GridViewCommandColumn c, int i, string key, bool editing)
        {
            if (c.ShowSelectCheckbox)
                w.Write("<input type=\"checkbox\" name=\"{0}$sel\" value=\"{1}\"{2} onclick=\"event.stopPropagation()\" /> ",
                        UniqueID, i, IsKeySelected(key) ? " checked=\"checked\"" : "");
            if (!c.ShowEditButton) return;
            if (editing)
                w.Write("<a href=\"{0}\">Salvar</a> <a href=\"{1}\">Cancelar</a>",
                        HttpUtility.HtmlAttributeEncode(PostBackLink("update")), HttpUtility.HtmlAttributeEncode(PostBackLink("cancel")));
            else
                w.Write("<a href=\"{0}\">Editar</a>", HttpUtility.HtmlAttributeEncode(PostBackLink("edit:" + i)));
        }

        private void RenderDataCell(HtmlTextWriter w, GridViewDataColumn c, DataRow row, bool editing)
        {
            object v = row.Table.Columns.Contains(c.FieldName) ? row[c.FieldName] : null;
            string value = v == null || v == DBNull.Value ? "" : Convert.ToString(v);
            var combo = c as GridViewDataComboBoxColumn;
            string name = UniqueID + "$edit$" + c.FieldName;
            if (editing && !c.ReadOnly && combo != null)
            {
                w.Write("<select name=\"{0}\">", HttpUtility.HtmlAttributeEncode(name));
                foreach (ListEditItem item in combo.Items)
                    w.Write("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(item.Value),
                            item.Value == value ? " selected=\"selected\"" : "", HttpUtility.HtmlEncode(item.Text));
                w.Write("</select>");
            }
            else if (editing && !c.ReadOnly)
                w.Write("<input type=\"text\" name=\"{0}\" value=\"{1}\" />", HttpUtility.HtmlAttributeEncode(name), HttpUtility.HtmlAttributeEncode(value));
            else
                w.Write(HttpUtility.HtmlEncode(combo != null ? combo.TextOf(value) : value));
        }
    }

    public class GridViewSelection
    {
        private readonly ASPxGridView grid;
        internal GridViewSelection(ASPxGridView grid) { this.grid = grid; }

        public bool IsRowSelected(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < grid.VisibleRowCount && grid.IsKeySelected(grid.KeyOf(visibleIndex));
        }

        public int Count
        {
            get { int n = 0; for (int i = 0; i < grid.VisibleRowCount; i++) if (IsRowSelected(i)) n++; return n; }
        }
    }
}
