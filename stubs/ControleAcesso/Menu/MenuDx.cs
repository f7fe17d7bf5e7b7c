// Stand-in for the access-control module (ControleAcesso.Classes): builds the module's ASPxMenu from its menu rows.
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;

namespace ControleAcesso.Classes.Menu
{
    public class MenuDx
    {
        private readonly ASPxMenu menu;
        private readonly string urlInicio;

        /// <summary>opcoes is accepted and not used; urlSenha (password page of another module) is never linked.</summary>
        public MenuDx(ASPxMenu menu, object opcoes, string urlInicio, string urlSenha)
        {
            this.menu = menu;
            this.urlInicio = urlInicio;
        }

        /// <summary>"Início" first, then the visible rows of the module nested by IDITEMPAI, ordered by ORDEM.
        /// Rows without URL get no NavigateUrl, so they post back (ItemClick).</summary>
        public void CarregarMenu(DataTable itens, Page page, string siglaModulo, object opcoes)
        {
            menu.Items.Add(new MenuItem { Text = "Início", NavigateUrl = urlInicio });

            DataRow[] visiveis = itens.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted && Convert.ToInt32(r["VISIVEL"]) == 1
                    && (siglaModulo == null || r["SIGLAMODULO"].ToString() == siglaModulo))
                .OrderBy(r => Convert.ToDecimal(r["ORDEM"])).ToArray();

            foreach (DataRow row in visiveis.Where(r => r.IsNull("IDITEMPAI")))
                menu.Items.Add(CriarItem(row, visiveis));
        }

        private static MenuItem CriarItem(DataRow row, DataRow[] visiveis)
        {
            MenuItem item = new MenuItem { Text = row["TEXTO"].ToString() };
            if (!row.IsNull("URL") && row["URL"].ToString() != "")
                item.NavigateUrl = row["URL"].ToString();

            foreach (DataRow filho in visiveis.Where(r => !r.IsNull("IDITEMPAI") && Convert.ToDecimal(r["IDITEMPAI"]) == Convert.ToDecimal(row["IDITEM"])))
                item.Items.Add(CriarItem(filho, visiveis));
            return item;
        }
    }
}
