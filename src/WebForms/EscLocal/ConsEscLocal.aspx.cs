/*
 * Search page for places, filtered by code, company name, trade name, CNPJ and situation. Results
 * are kept in DadosPesquisa and rebound on every postback. Before navigating to the register or
 * user-relation pages, the filters are saved in FiltrosPesquisa. When the user returns with the
 * Atualizar or Pesquisar action, the filters are restored and the search runs again. Action
 * buttons are enabled by permission flags and only when there are results. OnPreRender refocuses
 * the grid on the returned Id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;
using Utils.Classes;
using DevExpress.Web;
using DevExpress.Data;
using Configuracoes.Classes.EscLocal;
using System.Data;
using Configuracoes.Library.MasterPages;

namespace Configuracoes.WebForms.EscLocal
{
    public partial class ConsEscLocal : ConsultaBase
    {
        public const string PaginaCadastro = "/WebForms/EscLocal/CadEscLocal.aspx";
        public const string PaginaRelacionarUsuario = "/WebForms/EscLocal/CadEscLocalUsuario.aspx";
        /// <summary>
        /// Used as the grid key and to read the focused row's id passed as "Id" to the other pages.
        /// </summary>
        public const string KeyField = "IDLOCAL";
        
        #region [ Eventos ]

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Library.MasterPages.Consulta)Master).Titulo = "Consultar Instituições de Ensino";

            // Pressing Enter in any filter box triggers the search button.
            Utilitarios.AddEnterActionTextBox(this.txtCodigoInt, this.btnPesquisar);
            Utilitarios.AddEnterActionTextBox(this.txtNomeFantasia, this.btnPesquisar);
            Utilitarios.AddEnterActionTextBox(this.txtRazaoSocial, this.btnPesquisar);
            Utilitarios.AddEnterActionTextBox(this.txtCNPJ, this.btnPesquisar);

            // Postbacks rebind from the stored results, because the grid needs its DataSource
            // again on each request.
            if (IsPostBack)
            {
                Bind();
            }
            else
            {
                // Access control and the Include permission are applied once, on the first
                // request.
                Seguranca.ControlaAcesso(this.Page, (DataTable)SessionsRep.GetSession(this.Page, Sessoes.Menu));
                btnIncluir.Enabled = this.PermiteIncluir;

                // With no stored results or a Cancelar action, the page starts empty. Atualizar or
                // Pesquisar restores the filters and queries again so that edits are shown. Any
                // other action with stored results binds nothing here.
                if (this.DadosPesquisa == null || Utilitarios.GetAcao() == AcoesPagina.Cancelar)
                {
                    this.DadosPesquisa = new DsESCLOCAL.ESCLOCALDataTable();
                }
                else if (Utilitarios.GetAcao() == AcoesPagina.Atualizar || Utilitarios.GetAcao() == AcoesPagina.Pesquisar)
                {
                    // Must run before Consultar, which reads the filter boxes.
                    this.RecuperaFiltros();
                    this.Consultar();
                }

                ScriptManager.GetCurrent(Page).SetFocus(txtCodigoInt);
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Código abaixo existe para garantir o posicionamento na linha do registro da grid
            // alterado após a consulta. Toda vez que a página é atualizada estes códigos reposiciona
            // a grid na linha que estava sendo editada.
            var idRef = Request.QueryString["Id"];
            // Without an Id, the grid goes to the first page and row. With one, for example the
            // "Id" sent back by CadEscLocalUsuario, the grid is positioned on that record.
            if (String.IsNullOrEmpty(idRef))
            {
                grdConsulta.PageIndex = 0;
                grdConsulta.FocusedRowIndex = 0;
            }
            else
            {
                Lib.GridViewDX.PosicionaLinha(grdConsulta, idRef);
            }
        }

        protected void btnPesquisar_Click(object sender, EventArgs e)
        {
            Consultar();
        }

        protected void btnIncluir_Click(object sender, EventArgs e)
        {
            this.GuardaFiltros();
            Response.Redirect(Utilitarios.Redirecionar(PaginaCadastro, AcoesPagina.Incluir, (System.Collections.Hashtable)null));
        }

        protected void btnAlterar_Click(object sender, EventArgs e)
        {
            if (grdConsulta.FocusedRowIndex != -1)
            {
                this.GuardaFiltros();
                // Passes the focused row's IDLOCAL as Id and IDPESSOA as IdPessoa.
                Response.Redirect(Utilitarios.Redirecionar(PaginaCadastro, AcoesPagina.Alterar,
                    "Id", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)[ConsEscLocal.KeyField].ToString(),
                    "IdPessoa", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)["IDPESSOA"].ToString()));
            }
            else
            {
                Utilitarios.Alerta(txtCodigoInt, "Selecione na lista o registro que deseja alterar!");
            }
        }

        protected void btnExcluir_Click(object sender, EventArgs e)
        {
            if (grdConsulta.FocusedRowIndex != -1)
            {
                this.Excluir();
            }
            else
            {
                Utilitarios.Alerta(txtCodigoInt, "Selecione na lista o registro que deseja excluir!");
            }
        }

        protected void btnVisualizar_Click(object sender, EventArgs e)
        {
            if (grdConsulta.FocusedRowIndex != -1)
            {
                this.GuardaFiltros();
                Response.Redirect(Utilitarios.Redirecionar(PaginaCadastro, AcoesPagina.Visualizar,
                    "Id", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)[ConsEscLocal.KeyField].ToString(),
                    "IdPessoa", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)["IDPESSOA"].ToString()));
            }
            else
            {
                Utilitarios.Alerta(txtCodigoInt, "Selecione na lista o registro que deseja visualizar!");
            }
        }

        protected void btnRelUsuario_Click(object sender, EventArgs e)
        {
            if (grdConsulta.FocusedRowIndex != -1)
            {
                this.GuardaFiltros();
                // The relation page uses Id as the place id in its keys and new rows. It shows
                // Desc (NOMEPESSOA here) in its title and stores it in added rows.
                Response.Redirect(Utilitarios.Redirecionar(PaginaRelacionarUsuario, AcoesPagina.Atualizar,
                    "Id", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)[ConsEscLocal.KeyField].ToString(),
                    "Desc", grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex)["NOMEPESSOA"].ToString()));
            }
            else
            {
                Utilitarios.Alerta(txtCodigoInt, "Selecione na lista o registro que deseja relacionar usuários!");
            }
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Realiza a consulta e exibe os dados.
        /// </summary>
        private void Consultar()
        {
            try
            {
                ESCLOCAL esclocal = new ESCLOCAL();

                // A situation value of "2" is sent as null, so no situation filter is applied. Any
                // other selected value is passed as-is.
                this.DadosPesquisa = esclocal.GetEscLocal(null,null,txtRazaoSocial.Text,txtNomeFantasia.Text,txtCNPJ.Text,null,txtCodigoInt.Text,rbSit.SelectedValue != "2" ? rbSit.SelectedValue : null,"P.NOMEPESSOA");

                this.Bind();
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtCodigoInt, Utils.Classes.Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Carrega dados na grid.
        /// </summary>
        private void Bind()
        {
            try
            {
                grdConsulta.KeyFieldName = KeyField;
                grdConsulta.DataSource = this.DadosPesquisa;
                grdConsulta.DataBind();

                // Each button needs both its permission flag and at least one result.
                // btnRelUsuario is checked against the specific-action list by its own id instead.
                btnAlterar.Enabled = (this.PermiteAlterar && this.DadosPesquisa != null && this.DadosPesquisa.Rows.Count > 0);
                btnExcluir.Enabled = (this.PermiteExcluir && this.DadosPesquisa != null && this.DadosPesquisa.Rows.Count > 0);
                btnVisualizar.Enabled = (this.PermiteVisualizar && this.DadosPesquisa != null && this.DadosPesquisa.Rows.Count > 0);
                btnRelUsuario.Enabled = (Seguranca.HabilitaBotaoAcaoEspecifica(this.BotoesAcaoEspecifica, "btnRelUsuario") && this.DadosPesquisa != null && this.DadosPesquisa.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtCodigoInt, Utils.Classes.Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Excluí os dados consultados.
        /// </summary>
        private void Excluir()
        {
            try
            {
                // The caller has already checked that a row is focused.
                DsESCLOCAL.ESCLOCALRow dr = (DsESCLOCAL.ESCLOCALRow)grdConsulta.GetDataRow(grdConsulta.FocusedRowIndex);

                ESCLOCAL esclocal = new ESCLOCAL();
                // The database deletion runs first. If it throws, the catch leaves the row in the
                // grid.
                esclocal.Excluir(dr, this.IdEmpresaLogada.ToString(), this.IdUsuarioLogado.ToString(), this.SiglaModulo, Page.Request.UserHostName, Page.Request.Url.ToString());
                
                dr.Delete();
                // AcceptChanges after Delete removes the row from the table completely, so it does
                // not linger as a pending deletion.
                dr.AcceptChanges();

                this.Bind();
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtCodigoInt, Utils.Classes.Utilitarios.MensagemErro(ex));
            }

        }

        /// <summary>
        /// Salva os dados informados pelo usuário nos filtros ao Session da página.
        /// </summary>
        private void GuardaFiltros()
        {
            try
            {
                // The order of the array is a contract with RecuperaFiltros, which reads back by
                // the same indexes. Changing one means changing the other.
                this.FiltrosPesquisa = new String[] { txtCodigoInt.Text, txtRazaoSocial.Text, txtNomeFantasia.Text, txtCNPJ.Text, rbSit.SelectedValue };
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtCodigoInt, Utils.Classes.Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Recupera os dados gravados no Session da página para os filtros.
        /// </summary>
        private void RecuperaFiltros()
        {
            try
            {
                // A null or shorter FiltrosPesquisa throws here, and the exception is shown as an
                // alert instead of stopping the page.
                txtCodigoInt.Text = this.FiltrosPesquisa[0];
                txtRazaoSocial.Text = this.FiltrosPesquisa[1];
                txtNomeFantasia.Text = this.FiltrosPesquisa[2];
                txtCNPJ.Text = this.FiltrosPesquisa[3];
                rbSit.SelectedValue = this.FiltrosPesquisa[4];
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtCodigoInt, Utils.Classes.Utilitarios.MensagemErro(ex));
            }
        }
        #endregion

    }
}
