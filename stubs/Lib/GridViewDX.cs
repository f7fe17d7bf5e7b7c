// Stand-in for the maker's Lib library: GridViewDX (grid helpers).
using System;
using DevExpress.Web;

namespace Lib
{
    public static class GridViewDX
    {
        // Focuses the visible row whose KeyFieldName value equals valorChave (no match: focus unchanged).
        public static void PosicionaLinha(ASPxGridView grid, string valorChave)
        {
            for (int i = 0; i < grid.VisibleRowCount; i++)
            {
                if (Convert.ToString(grid.GetRowValues(i, grid.KeyFieldName)) == valorChave)
                {
                    grid.FocusedRowIndex = i;
                    return;
                }
            }
        }
    }
}
