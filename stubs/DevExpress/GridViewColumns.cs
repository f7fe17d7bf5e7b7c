// Stand-in for DevExpress ASP.NET controls: the grid's column types (declared in <Columns> markup).
using System.Collections.ObjectModel;
using System.Web.UI;

namespace DevExpress.Web
{
    public class GridViewColumnCollection : Collection<GridViewColumn> { }

    public abstract class GridViewColumn
    {
        public string Caption { get; set; }
        internal virtual string HeaderText { get { return Caption ?? ""; } }
    }

    public class GridViewCommandColumn : GridViewColumn
    {
        public bool ShowSelectCheckbox { get; set; }
        public bool ShowEditButton { get; set; }
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        internal override string HeaderText { get { return Caption ?? FieldName ?? ""; } }
    }

    public class GridViewDataTextColumn : GridViewDataColumn { }

    [ParseChildren(true)]
    public class GridViewDataComboBoxColumn : GridViewDataColumn
    {
        private readonly ListEditItemCollection items = new ListEditItemCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get { return items; } }

        // Shows the item text for a stored value (the value itself when no item matches).
        internal string TextOf(string value)
        {
            foreach (ListEditItem item in items) if (item.Value == value) return item.Text;
            return value;
        }
    }

    public class ListEditItemCollection : Collection<ListEditItem> { }

    public class ListEditItem
    {
        public string Text { get; set; }
        /// <summary>
        /// Value is a string here, where DevExpress's ListEditItem.Value is an object, so TextOf
        /// matches only by exact text.
        /// </summary>
        public string Value { get; set; }
    }
}
