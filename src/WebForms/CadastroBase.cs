using System;
using System.Data;
using Configuracoes.Classes;

namespace Configuracoes.WebForms
{
    /// <summary>
    /// Base of the module's pages: the logged-in identity and the search page's table and filters,
    /// all read from the Session.
    /// </summary>
    public class CadastroBase : System.Web.UI.Page
    {
        public decimal IdEmpresaLogada
        {
            get { return Convert.ToDecimal(SessionsRep.GetSession(this, Sessoes.IdEmpresa_Logado)); }
        }

        public decimal IdUsuarioLogado
        {
            get { return Convert.ToDecimal(SessionsRep.GetSession(this, Sessoes.IdUsuario_Logado)); }
        }

        public string NomeUsuarioLogado
        {
            get { return Convert.ToString(SessionsRep.GetSession(this, Sessoes.NomeUsuario_Logado)); }
        }

        /// <summary>
        /// The module in the session, "CF" when none was set.
        /// </summary>
        public string SiglaModulo
        {
            get { return Convert.ToString(SessionsRep.GetSession(this, Sessoes.Sigla_Modulo) ?? "CF"); }
        }

        public DataTable DadosPesquisa
        {
            get { return (DataTable)SessionsRep.GetSession(this, Sessoes.Dados_Pesquisa); }
            set { SessionsRep.AddSession(this, Sessoes.Dados_Pesquisa, value); }
        }

        public string[] FiltrosPesquisa
        {
            get { return (string[])SessionsRep.GetSession(this, Sessoes.Filtros_Pesquisa); }
            set { SessionsRep.AddSession(this, Sessoes.Filtros_Pesquisa, value); }
        }

        /// <summary>A key &lt;= 0 not used in the list: rows a pop-up adds to a school's list until the school is saved.</summary>
        protected static decimal ChaveTemporaria(DataTable lista, string coluna)
        {
            object menor = lista.Compute("MIN(" + coluna + ")", "");
            return Math.Min(0, menor == DBNull.Value ? 0 : Convert.ToDecimal(menor)) - 1;
        }
    }
}
