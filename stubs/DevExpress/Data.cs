// Stand-in for DevExpress ASP.NET controls: DevExpress.Data (row source) and DevExpress.Web.Data (grid events).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;

namespace DevExpress.Data
{
    // Turns a grid's DataSource (DataTable or DataView) into its visible rows.
    public static class DataRowSource
    {
        public static List<DataRow> GetRows(object dataSource)
        {
            var rows = new List<DataRow>();
            var view = dataSource as DataView;
            if (view != null)
                foreach (DataRowView rv in view) rows.Add(rv.Row);
            var table = dataSource as DataTable;
            if (table != null)
                foreach (DataRow r in table.Rows) rows.Add(r);
            rows.RemoveAll(r => r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached);
            return rows;
        }
    }
}

namespace DevExpress.Web.Data
{
    public delegate void ASPxDataUpdatingEventHandler(object sender, ASPxDataUpdatingEventArgs e);

    /// <summary>
    /// Only Keys and NewValues are carried; DevExpress's ASPxDataUpdatingEventArgs also has
    /// OldValues.
    /// </summary>
    public class ASPxDataUpdatingEventArgs : CancelEventArgs
    {
        private readonly OrderedDictionary keys = new OrderedDictionary();
        private readonly OrderedDictionary newValues = new OrderedDictionary();
        public OrderedDictionary Keys { get { return keys; } }
        public OrderedDictionary NewValues { get { return newValues; } }
    }
}
