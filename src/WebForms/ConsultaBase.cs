using System;
using System.Data;
using Configuracoes.Classes;

namespace Configuracoes.WebForms
{
    /// <summary>
    /// Base of the search pages: the user's rights come from the row of the Session menu whose URL
    /// is this page's app-relative path. No row gives no rights.
    /// </summary>
    public class ConsultaBase : CadastroBase
    {
        public bool PermiteIncluir { get { return Permite("INCLUIR"); } }

        public bool PermiteAlterar { get { return Permite("ALTERAR"); } }

        public bool PermiteExcluir { get { return Permite("EXCLUIR"); } }

        public bool PermiteVisualizar { get { return Permite("VISUALIZAR"); } }

        /// <summary>
        /// ';'-separated ids of the special buttons the user may use.
        /// </summary>
        public string BotoesAcaoEspecifica
        {
            get
            {
                DataRow item = ItemMenu();
                return item == null ? "" : Convert.ToString(item["BOTOESACAOESPECIFICA"]);
            }
        }

        private bool Permite(string coluna)
        {
            DataRow item = ItemMenu();
            return item != null && !item.IsNull(coluna) && Convert.ToDecimal(item[coluna]) == 1;
        }

        private DataRow ItemMenu()
        {
            DataTable menu = SessionsRep.GetSession(this, Sessoes.Menu) as DataTable;
            if (menu != null)
                foreach (DataRow item in menu.Rows)
                    if (string.Equals(Convert.ToString(item["URL"]).Split('?')[0], AppRelativeVirtualPath, StringComparison.OrdinalIgnoreCase))
                        return item;
            return null;
        }
    }
}
