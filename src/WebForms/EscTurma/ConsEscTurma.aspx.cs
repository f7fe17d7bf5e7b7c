/*
 * Lists the classes of one school and sends the user to CadEscTurma to include, alter or view one.
 * The search result and its two filters are kept in the Session through DadosPesquisa and
 * FiltrosPesquisa. Each postback rebinds the grid from that stored table instead of querying
 * again. Every button that leaves the page first saves the filters, so a return with action
 * Consultar can restore them, repeat the search and focus the edited class.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;
using Configuracoes.Classes.EscLocal;
using Configuracoes.Classes.EscTurma;
using DevExpress.Web;
using Utils.Classes;

namespace Configuracoes.WebForms.EscTurma
{
    /// <summary>Search of the classes of a school; opens CadEscTurma to include, alter or view.</summary>
    public class ConsEscTurma : ConsultaBase
    {
        /// <summary>
        /// Incluir passes IdLocal, IdIntegracao and NomeLocal to this page; Alterar and Visualizar
        /// pass only Id, the IDTURMA of the focused row.
        /// </summary>
        public const string PaginaCadastro = "/WebForms/EscTurma/CadEscTurma.aspx";

        protected DropDownList ddlLocal;
        protected TextBox txtCodTurma;
        protected ASPxButton btnPesquisar, btnIncluir, btnAlterar, btnVisualizar;
        protected ASPxGridView grdConsulta;

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Library.MasterPages.Consulta)Master).Titulo = "Consultar Turmas";
            Utilitarios.AddEnterActionTextBox(txtCodTurma, btnPesquisar);

            // The list items, rights and initial search below run only on the first request; a
            // postback only rebinds the grid from the Session table.
            if (IsPostBack)
            {
                Bind();
                return;
            }

            Seguranca.ControlaAcesso(Page, (DataTable)SessionsRep.GetSession(Page, Sessoes.Menu));
            // Alterar and Visualizar are enabled in Bind instead, because they also need at least
            // one row in the grid.
            btnIncluir.Enabled = PermiteIncluir;
            // The empty item, value "", means no school chosen. btnIncluir refuses it, and
            // Consultar passes it to GetEscTurma unchanged.
            ddlLocal.Items.Add(new ListItem("", ""));
            foreach (DsESCLOCAL.ESCLOCALRow local in Locais())
                ddlLocal.Items.Add(new ListItem(local.NOMEPESSOA, local.IDLOCAL.ToString()));

            // Back from CadEscTurma: the same search again, focused on the class just edited.
            if (Utilitarios.GetAcao() == AcoesPagina.Consultar && FiltrosPesquisa != null && FiltrosPesquisa.Length == 2)
            {
                // Order set by GuardaFiltros: [0] school id, [1] class code. The Length == 2 check
                // skips filters of another shape left under the same Session key.
                ddlLocal.SelectedValue = FiltrosPesquisa[0];
                txtCodTurma.Text = FiltrosPesquisa[1];
                Consultar();
                if (Request.QueryString["Id"] != null)
                    Lib.GridViewDX.PosicionaLinha(grdConsulta, Request.QueryString["Id"]);
            }
            else
            {
                // A fresh empty table replaces any result left in the Session, so the grid starts
                // empty and Alterar and Visualizar start disabled.
                DadosPesquisa = new DsESCTURMA.ESCTURMA_CONSULTADataTable();
                Bind();
            }
            ScriptManager.GetCurrent(Page).SetFocus(ddlLocal);
        }

        protected void btnPesquisar_Click(object sender, EventArgs e)
        {
            Consultar();
        }

        protected void btnIncluir_Click(object sender, EventArgs e)
        {
            if (ddlLocal.SelectedValue == "")
            {
                Utilitarios.Alerta(ddlLocal, "Selecione a Instituição de Ensino da nova turma!");
                return;
            }
            DsESCLOCAL.ESCLOCALRow local = Locais().FindByIDLOCAL(decimal.Parse(ddlLocal.SelectedValue));
            // Filters are stored before the redirect so the return to this page can rebuild the
            // same search.
            GuardaFiltros();
            Response.Redirect(Utilitarios.Redirecionar(PaginaCadastro, AcoesPagina.Incluir, "IdLocal", ddlLocal.SelectedValue,
                "IdIntegracao", local.IsIDINTEGRACAONull() ? "" : local.IDINTEGRACAO, "NomeLocal", local.NOMEPESSOA));
        }

        protected void btnAlterar_Click(object sender, EventArgs e)
        {
            Abrir(AcoesPagina.Alterar, "Selecione na lista o registro que deseja alterar!");
        }

        protected void btnVisualizar_Click(object sender, EventArgs e)
        {
            Abrir(AcoesPagina.Visualizar, "Selecione na lista o registro que deseja visualizar!");
        }

        private void Abrir(AcoesPagina acao, string mensagem)
        {
            // -1 means no focused row. Consultar sets the focus to row 0 after each search.
            if (grdConsulta.FocusedRowIndex == -1)
            {
                Utilitarios.Alerta(ddlLocal, mensagem);
                return;
            }
            GuardaFiltros();
            Response.Redirect(Utilitarios.Redirecionar(PaginaCadastro, acao, "Id",
                grdConsulta.GetRowValues(grdConsulta.FocusedRowIndex, "IDTURMA").ToString()));
        }

        private DsESCLOCAL.ESCLOCALDataTable Locais()
        {
            return new ESCLOCAL().GetEscLocal(null, null, null, null, null, null, null, null, "P.NOMEPESSOA");
        }

        private void Consultar()
        {
            try
            {
                DadosPesquisa = new Classes.EscTurma.ESCTURMA().GetEscTurma(ddlLocal.SelectedValue, txtCodTurma.Text.Trim());
                grdConsulta.FocusedRowIndex = 0;
                Bind();
            }
            catch (Exception ex)
            {
                // On failure DadosPesquisa keeps the previous result, and the grid is not rebound
                // here.
                Utilitarios.Alerta(ddlLocal, Utilitarios.MensagemErro(ex));
            }
        }

        private void Bind()
        {
            // The as cast yields null when the Session holds another table type, and the grid then
            // binds no rows.
            grdConsulta.DataSource = DadosPesquisa as DsESCTURMA.ESCTURMA_CONSULTADataTable;
            grdConsulta.DataBind();
            bool temLinhas = grdConsulta.VisibleRowCount > 0;
            btnAlterar.Enabled = PermiteAlterar && temLinhas;
            btnVisualizar.Enabled = PermiteVisualizar && temLinhas;
        }

        private void GuardaFiltros()
        {
            // The class code is stored untrimmed. Consultar trims it when the search is repeated.
            FiltrosPesquisa = new string[] { ddlLocal.SelectedValue, txtCodTurma.Text };
        }
    }
}
