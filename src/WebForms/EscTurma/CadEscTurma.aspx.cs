/*
 * Drives the create, edit and view page for a class record ("turma") and its weekly schedule,
 * stored as two rows that are saved together. Page_Load runs only on the first request and picks
 * the mode from Utilitarios.GetAcao. In edit and view modes the form is filled from the
 * DadosPesquisa table, which holds the search results from the query page, plus the schedule row
 * read through the ESCTURMA data object. The 21 schedule checkboxes are set by hand, loaded from
 * the database, or merged from a template, and PintarCheckBox repaints their borders after each
 * change. Salvar writes the class row first and then the schedule row, in one Oracle transaction.
 */
using System;
using System.Configuration;
using System.Collections;
using ControleAcesso.Classes;
using System.Drawing;
using System.Data.OracleClient;
using Utils.Classes;


namespace Configuracoes.WebForms.EscTurma
{
    public partial class CadEscTurma : CadastroBase
    {
        /// <summary>
        /// Query page that the close and save-and-close actions redirect to, with an Id parameter
        /// when one is known.
        /// </summary>
        public const string PaginaConsulta = "/WebForms/EscTurma/ConsEscTurma.aspx";

        /// <summary>
        /// Id of the class being edited, as text. It is an instance field, so it returns to "0" on
        /// every request, and Salvar reads it again from the query string before using it. After a
        /// save it holds the id returned by Gravar, and the redirect adds that Id only when it is
        /// not "0".
        /// </summary>
        private string codigo = "0";

        /// <summary>
        /// Location id kept in ViewState so it survives postbacks. The level-change handler and the
        /// save-and-new redirect need it after the query string that first supplied it is gone.
        /// </summary>
        private string idLocal
        {
            get { return (string)Utilitarios.GetViewState(ViewState, "idLocal", false, null); }
            set { Utilitarios.AddViewState(ViewState, "idLocal", value); }
        }

        /// <summary>
        /// Forms are filled only on the first GET. On postbacks the controls keep their state, so
        /// the handlers below change only what they need. Any action other than the three handled
        /// here leaves the page unfilled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                switch (Utilitarios.GetAcao())
                {
                    case AcoesPagina.Incluir:
                        this.PreparaInclusao();
                        break;
                    case AcoesPagina.Alterar:
                        this.PreparaAlteracao();
                        break;
                    case AcoesPagina.Visualizar:
                        this.PreparaVisualizacao();
                        break;
                }
            }
        }

        #region Eventos dos botões

        /// <summary>
        /// Saves and then reloads the page in include mode for the same location.
        /// </summary>
        protected void btnSalvarNovo_Click(object sender, EventArgs e)
        {
            this.Salvar(false);
        }

        /// <summary>
        /// Saves and then returns to the query page.
        /// </summary>
        protected void btnSalvarFechar_Click(object sender, EventArgs e)
        {
            this.Salvar(true);
        }

        /// <summary>
        /// Returns to the query page and passes along the current Id when the page was opened with
        /// one, so the query page can show that record again.
        /// </summary>
        protected void btnFechar_Click(object sender, EventArgs e)
        {
            if (Request.QueryString["Id"] != null)
                Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Consultar, "Id", Request.QueryString["Id"]));
            else
                Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Consultar));
        }

        /// <summary>
        /// The tab shown decides which audit trail opens. Tab 0 shows the class record, and any
        /// other tab shows the schedule record.
        /// </summary>
        protected void btnHistorico_Click(object sender, EventArgs e)
        {
            // Chama popup de histórico
            if (ASPxPageControl1.ActiveTabIndex == 0)
            {
                this.ChamaPopupHistorico(ControleAcesso.Classes.DominioCA.DomFuncionalidadeModuloCF.ESC_TURMA, "Turmas");
            }
            else
            {
                this.ChamaPopupHistorico(ControleAcesso.Classes.DominioCA.DomFuncionalidadeModuloCF.ESC_TURMAHOR, "Horários de Turmas");
            }
        }

        /// <summary>
        /// The series list depends on the chosen level, so it is rebuilt from the location in
        /// ViewState and the new level. Any error is turned into an alert on the page instead of
        /// being thrown.
        /// </summary>
        protected void ddlNivelEnsino_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.CarregaSerieCurso(this.idLocal, ddlNivelEnsino.SelectedValue);

                // Volta o foco para série/curso
                System.Web.UI.ScriptManager.GetCurrent(this.Page).SetFocus(ddlSerie);
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }

        }

        protected void btnGeraPostBack_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies the chosen template and then repaints, even when AplicarTemplate refused the
        /// template or failed, because it reports those cases itself and leaves the checkboxes
        /// unchanged.
        /// </summary>
        protected void btnAplicar_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.ddlTemplate.SelectedValue))
            {
                this.AplicarTemplate(this.ddlTemplate.SelectedValue);
                PintarCheckBox();
            }
            else
            {
                Utilitarios.Alerta(this.txtCodTurma, "Selecione um template para aplicar os horários!");
            }
        }

        /// <summary>
        /// Clears every slot, then repaints so that no blue border stays on a box that was cleared.
        /// </summary>
        protected void btnLimpar_Click(object sender, EventArgs e)
        {
            LimparQuadroHorarios();
            PintarCheckBox();
        }

        /// <summary>
        /// A new series can allow different days, so the schedule entered so far is cleared instead
        /// of kept.
        /// </summary>
        protected void ddlSerie_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LimparQuadroHorarios();
            PintarCheckBox();
            this.ddlSerie.Focus();
        }

        /// <summary>
        /// Unchecks all 21 slot checkboxes. It does not change their borders, so callers must call
        /// PintarCheckBox afterwards.
        /// </summary>
        private void LimparQuadroHorarios()
        {
            chkSEG_MAT.Checked = false;
            chkSEG_VES.Checked = false;
            chkSEG_NOT.Checked = false;
            chkTER_MAT.Checked = false;
            chkTER_VES.Checked = false;
            chkTER_NOT.Checked = false;
            chkQUA_MAT.Checked = false;
            chkQUA_VES.Checked = false;
            chkQUA_NOT.Checked = false;
            chkQUI_MAT.Checked = false;
            chkQUI_VES.Checked = false;
            chkQUI_NOT.Checked = false;
            chkSEX_MAT.Checked = false;
            chkSEX_VES.Checked = false;
            chkSEX_NOT.Checked = false;
            chkSAB_MAT.Checked = false;
            chkSAB_VES.Checked = false;
            chkSAB_NOT.Checked = false;
            chkDOM_MAT.Checked = false;
            chkDOM_VES.Checked = false;
            chkDOM_NOT.Checked = false;
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Fills the form for an existing class. It finds the record in the search results by the
        /// Id in the query string, so it needs DadosPesquisa to still hold the query page's
        /// results. A missing or non-numeric Id, or a record that is not found, raises an exception
        /// that is shown as an alert.
        /// </summary>
        private void PreparaAlteracao()
        {
            try
            {
                ((Configuracoes.Library.MasterPages.Cadastro)this.Master).Titulo = "Alterar Turmas";

                this.codigo = Request.QueryString["Id"];

                // Pega registro que foi selecionado, utilizando a pesquisa efetuada na tela de Consulta para consultar os dados novamente
                Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTARow registro = ((Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTADataTable)this.DadosPesquisa).FindByIDTURMA(decimal.Parse(this.codigo));
                // Kept so that later level changes can reload the series for this location.
                this.idLocal = registro.IDLOCAL.ToString();
                txtIdIntegracaoInst.Text = registro.IDINTEGRACAOLOCAL;
                txtRazaoSocialInst.Text = registro.NOMELOCAL;

                // The order matters here. Each list must be loaded before its SelectedValue is
                // set, and the series list needs the level value. CarregaNiveis and
                // CarregaSerieCurso add the record's own level or series when the active lists do
                // not include it, so these assignments find a matching item.
                this.CarregaNiveis(registro.IDLOCAL.ToString());
                this.ddlNivelEnsino.SelectedValue = registro.IDNIVEL.ToString();
                this.CarregaSerieCurso(registro.IDLOCAL.ToString(), this.ddlNivelEnsino.SelectedValue);
                // Series items use the composite value "IDLOCAL;IDSERIE;IDMODALIDADE;IDTURNO". For
                // example, location 5, series 2, modality 1 and shift 3 give "5;2;1;3". Salvar and
                // AplicarTemplate split this value back into its four parts.
                this.ddlSerie.SelectedValue = registro.IDLOCAL.ToString() + ";" + registro.IDSERIE.ToString() + ";" + registro.IDMODALIDADE.ToString() + ";" + registro.IDTURNO.ToString();
                
                this.txtCodTurma.Text = registro.CODTURMA;
                if (!registro.IsOBSERVACAONull())
                    this.txtObservacao.Text = registro.OBSERVACAO;

                this.CarregaTemplates();
                Classes.EscTurma.ESCTURMA DAOEscTurma = new Classes.EscTurma.ESCTURMA();

                //Busca os horários respectivos à turma atual
                Classes.EscTurma.DsESCTURMA.ESCTURMAHORDataTable DadosTurmaHor = DAOEscTurma.GetEscTurmaHor(this.codigo);
                // Only the first schedule row is read. Each column is a number, and
                // Convert.ToBoolean turns any non-zero value into checked. When the class has no
                // schedule row, all boxes stay unchecked.
                if (DadosTurmaHor != null && DadosTurmaHor.Rows.Count > 0)
                {
                    this.chkSEG_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEG_MAT);
                    this.chkSEG_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEG_VES);
                    this.chkSEG_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEG_NOT);
                    this.chkTER_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].TER_MAT);
                    this.chkTER_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].TER_VES);
                    this.chkTER_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].TER_NOT);
                    this.chkQUA_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUA_MAT);
                    this.chkQUA_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUA_VES);
                    this.chkQUA_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUA_NOT);
                    this.chkQUI_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUI_MAT);
                    this.chkQUI_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUI_VES);
                    this.chkQUI_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].QUI_NOT);
                    this.chkSEX_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEX_MAT);
                    this.chkSEX_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEX_VES);
                    this.chkSEX_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SEX_NOT);
                    this.chkSAB_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SAB_MAT);
                    this.chkSAB_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].SAB_VES);
                    this.chkSAB_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].SAB_NOT);
                    this.chkDOM_MAT.Checked = Convert.ToBoolean(DadosTurmaHor[0].DOM_MAT);
                    this.chkDOM_VES.Checked = Convert.ToBoolean(DadosTurmaHor[0].DOM_VES);
                    this.chkDOM_NOT.Checked = Convert.ToBoolean(DadosTurmaHor[0].DOM_NOT);
                }

                // Borders must match the check states that were just loaded.
                PintarCheckBox();

                ASPxPageControl1.ActiveTabIndex = 0;

                System.Web.UI.ScriptManager.GetCurrent(this.Page).SetFocus(this.txtCodTurma);
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

        /// <summary>
        /// Reuses the edit setup, then replaces the title and locks the inputs. PreparaAlteracao
        /// catches its own errors, so the locking below still runs when loading fails. In this mode
        /// CarregaNiveis, CarregaSerieCurso and CarregaTemplates skip their database lists, so the
        /// dropdowns hold only the record's own level and series.
        /// </summary>
        private void PreparaVisualizacao()
        {
            try
            {
                this.PreparaAlteracao();

                ((Configuracoes.Library.MasterPages.Cadastro)this.Master).Titulo = "Visualizar Turmas";

                this.txtIdIntegracaoInst.Enabled = false;
                this.txtRazaoSocialInst.Enabled = false;
                this.ddlNivelEnsino.Enabled = false;
                this.ddlSerie.Enabled = false;
                this.txtCodTurma.Enabled = false;
                this.txtObservacao.Enabled = false;
                this.lblTemplate.Visible = false;
                this.ddlTemplate.Visible = false;
                this.btnLimpar.Visible = false;
                this.btnAplicar.Visible = false;

                this.btnSalvarFechar.Enabled = false;
                this.btnSalvarNovo.Enabled = false;
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

        /// <summary>
        /// Prepares an empty form for a new class. The location comes from the query string
        /// (IdLocal, IdIntegracao, NomeLocal), which the save-and-new redirect also fills in again.
        /// </summary>
        private void PreparaInclusao()
        {
            try
            {
                ((Configuracoes.Library.MasterPages.Cadastro)this.Master).Titulo = "Incluir Turmas";

                this.txtIdIntegracaoInst.Text = Request.QueryString["IdIntegracao"];
                this.txtRazaoSocialInst.Text = Request.QueryString["NomeLocal"];

                this.idLocal = Request.QueryString["IdLocal"];
                this.CarregaNiveis(this.idLocal);

                // The series list stays empty until a level is chosen, which fires
                // ddlNivelEnsino_SelectedIndexChanged.
                this.ddlSerie.Items.Clear();

                this.txtCodTurma.Text = String.Empty;
                this.txtObservacao.Text = String.Empty;

                // A class that has not been saved has no audit trail, so the history button is
                // disabled.
                this.btnHistorico.Enabled = false;
                this.CarregaTemplates();

                this.PintarCheckBox();

                ASPxPageControl1.ActiveTabIndex = 0;

                System.Web.UI.ScriptManager.GetCurrent(this.Page).SetFocus(this.ddlNivelEnsino);
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

		/// <summary>
		/// Validates and saves the class and its schedule, then redirects as the fechar flag asks.
		/// Validation messages and any save error become an alert, and the method returns early, so
		/// the page stays as it is and no redirect happens.
		/// </summary>
		private void Salvar(bool fechar)
		{
			try
			{
				// An empty string means every required field passed. Any other value is the
				// message to show.
				string erroValidacao = Utilitarios.ValidaPreenchimento(this.Page);
				if (erroValidacao == String.Empty)
                {
                    // The class code is upper-cased before saving and written back to the textbox,
                    // so the form shows what is stored.
                    this.txtCodTurma.Text = this.txtCodTurma.Text.ToUpper();

					string IDLOCAL, IDSERIE, IDMODALIDADE, IDTURNO;
                    // Reads the composite series value back into its four ids. With no series
                    // selected, SelectedValue is empty and the split gives one part. valores[1]
                    // then throws, and the outer catch shows that as an alert.
                    string[] valores = this.ddlSerie.SelectedValue.Split(';');
                    IDLOCAL= valores[0];
                    IDSERIE = valores[1];
                    IDMODALIDADE = valores[2];
					IDTURNO = valores[3];

                    using (OracleConnection minhaConnection = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
                    {
                        // Declared outside the try so the catch can roll back only when
                        // BeginTransaction was reached.
                        OracleTransaction ot = null;
                        try
                        {
                            Classes.EscTurma.DsESCTURMA.ESCTURMARow rowESCTURMA = null;
                            Classes.EscTurma.DsESCTURMA.ESCTURMAHORRow rowESCTURMAHOR = null;
                            Classes.EscTurma.ESCTURMA DAOEscTurma = new Classes.EscTurma.ESCTURMA();

                            minhaConnection.Open();
                            ot = minhaConnection.BeginTransaction();

                            if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                            {
                                rowESCTURMA = (new Classes.EscTurma.DsESCTURMA.ESCTURMADataTable()).NewESCTURMARow();
                                // Zero is given here for the new id. The id that is used
                                // afterwards is the one Gravar returns.
                                rowESCTURMA.IDTURMA = 0;
                                rowESCTURMA.IDLOCAL = decimal.Parse(IDLOCAL);
                                rowESCTURMA.IDSERIE = decimal.Parse(IDSERIE);
                                rowESCTURMA.IDMODALIDADE = decimal.Parse(IDMODALIDADE);
                                rowESCTURMA.IDTURNO = decimal.Parse(IDTURNO);
                                rowESCTURMA.CODTURMA = this.txtCodTurma.Text;
                                rowESCTURMA.IDUSUARIO = this.IdUsuarioLogado;

                                // For an insert, an empty observation leaves the column unset.
                                if (this.txtObservacao.Text != String.Empty)
                                    rowESCTURMA.OBSERVACAO = this.txtObservacao.Text;

                                rowESCTURMAHOR = (new Classes.EscTurma.DsESCTURMA.ESCTURMAHORDataTable()).NewESCTURMAHORRow();

                            }
                            else if (Utilitarios.GetAcao() == AcoesPagina.Alterar)
                            {
                                // The query string is read again because codigo does not survive
                                // the postback.
                                this.codigo = Request.QueryString["Id"];
                                Classes.EscTurma.DsESCTURMA.ESCTURMADataTable dt = new Classes.EscTurma.DsESCTURMA.ESCTURMADataTable();
                                // Copies the search results into an ESCTURMA table so the edited
                                // row has the type Gravar expects for the class table.
                                // FindByIDTURMA then finds it by its key.
                                dt.Merge((Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTADataTable)this.DadosPesquisa);

                                rowESCTURMA = dt.FindByIDTURMA(decimal.Parse(this.codigo));
                                rowESCTURMA.IDLOCAL = decimal.Parse(IDLOCAL);
                                rowESCTURMA.IDSERIE = decimal.Parse(IDSERIE);
                                rowESCTURMA.IDMODALIDADE = decimal.Parse(IDMODALIDADE);
                                rowESCTURMA.IDTURNO = decimal.Parse(IDTURNO);
                                rowESCTURMA.CODTURMA = this.txtCodTurma.Text;

                                // For an update, an empty observation is stored as null so that a
                                // previous value is cleared.
                                if (this.txtObservacao.Text != String.Empty)
                                    rowESCTURMA.OBSERVACAO = this.txtObservacao.Text;
                                else
                                    rowESCTURMA.SetOBSERVACAONull();

                                rowESCTURMA.IDUSUARIO = this.IdUsuarioLogado;
                                // On update, the existing schedule row is loaded so it can be
                                // overwritten; a class saved without one gets a new row.
                                Classes.EscTurma.DsESCTURMA.ESCTURMAHORDataTable horarios = DAOEscTurma.GetEscTurmaHor(this.codigo);
                                rowESCTURMAHOR = horarios.Rows.Count > 0 ? horarios[0] : horarios.NewESCTURMAHORRow();
                            }
                            // Grava primeiro a tabela ESCTURMA
                            this.codigo = DAOEscTurma.Gravar(rowESCTURMA, Utilitarios.GetAcao(), minhaConnection, ot, this.IdEmpresaLogada, this.IdUsuarioLogado, this.SiglaModulo, this.Page.Request.UserHostName, this.Page.Request.Url.ToString());

                            // Uses the id that Gravar returned, so a new schedule row points to
                            // the class row that was just inserted.
                            rowESCTURMAHOR.IDTURMA = System.Convert.ToDecimal(codigo);
                            // Each checkbox is stored as 1 when checked and 0 when not.
                            // PreparaAlteracao and AplicarTemplate read those values back.
                            rowESCTURMAHOR.SEG_MAT = System.Convert.ToDecimal(this.chkSEG_MAT.Checked);
                            rowESCTURMAHOR.SEG_VES = System.Convert.ToDecimal(this.chkSEG_VES.Checked);
                            rowESCTURMAHOR.SEG_NOT = System.Convert.ToDecimal(this.chkSEG_NOT.Checked);
                            rowESCTURMAHOR.TER_MAT = System.Convert.ToDecimal(this.chkTER_MAT.Checked);
                            rowESCTURMAHOR.TER_VES = System.Convert.ToDecimal(this.chkTER_VES.Checked);
                            rowESCTURMAHOR.TER_NOT = System.Convert.ToDecimal(this.chkTER_NOT.Checked);
                            rowESCTURMAHOR.QUA_MAT = System.Convert.ToDecimal(this.chkQUA_MAT.Checked);
                            rowESCTURMAHOR.QUA_VES = System.Convert.ToDecimal(this.chkQUA_VES.Checked);
                            rowESCTURMAHOR.QUA_NOT = System.Convert.ToDecimal(this.chkQUA_NOT.Checked);
                            rowESCTURMAHOR.QUI_MAT = System.Convert.ToDecimal(this.chkQUI_MAT.Checked);
                            rowESCTURMAHOR.QUI_VES = System.Convert.ToDecimal(this.chkQUI_VES.Checked);
                            rowESCTURMAHOR.QUI_NOT = System.Convert.ToDecimal(this.chkQUI_NOT.Checked);
                            rowESCTURMAHOR.SEX_MAT = System.Convert.ToDecimal(this.chkSEX_MAT.Checked);
                            rowESCTURMAHOR.SEX_VES = System.Convert.ToDecimal(this.chkSEX_VES.Checked);
                            rowESCTURMAHOR.SEX_NOT = System.Convert.ToDecimal(this.chkSEX_NOT.Checked);
                            rowESCTURMAHOR.SAB_MAT = System.Convert.ToDecimal(this.chkSAB_MAT.Checked);
                            rowESCTURMAHOR.SAB_VES = System.Convert.ToDecimal(this.chkSAB_VES.Checked);
                            rowESCTURMAHOR.SAB_NOT = System.Convert.ToDecimal(this.chkSAB_NOT.Checked);
                            rowESCTURMAHOR.DOM_MAT = System.Convert.ToDecimal(this.chkDOM_MAT.Checked);
                            rowESCTURMAHOR.DOM_VES = System.Convert.ToDecimal(this.chkDOM_VES.Checked);
                            rowESCTURMAHOR.DOM_NOT = System.Convert.ToDecimal(this.chkDOM_NOT.Checked);

                            // Depois a tabela ESCTURMAHOR que é filha 
                            DAOEscTurma.Gravar(rowESCTURMAHOR, Utilitarios.GetAcao(), minhaConnection, ot, this.IdEmpresaLogada, this.IdUsuarioLogado, this.SiglaModulo, this.Page.Request.UserHostName, this.Page.Request.Url.ToString());

                            // Committed only after both rows are written. If either Gravar call
                            // fails, the catch rolls the whole save back and rethrows to the outer
                            // handler, which shows the error.
                            ot.Commit();
                        }
                        catch
                        {
                            if (ot != null)
                                ot.Rollback();

                            throw;
                        }
                    }
				}
				else
				{
					Utilitarios.Alerta(this.txtCodTurma, erroValidacao);
					return;
				}
			}
			catch (Exception erro)
			{
				Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
				return;
			}

			// Redireciona ou mantém na tela dependendo do botão selecionado
			if (fechar)
			{
				((Configuracoes.Library.MasterPages.Cadastro)this.Master).Salvo = null;

				// Response.Redirect stays outside the try above. Used this way it ends the
				// response by throwing ThreadAbortException, which catch (Exception) would
				// otherwise show as an error alert.
				if (this.codigo != "0")
					Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Consultar, "Id", codigo.ToString()));
				else
					Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Consultar));
			}
			else
			{
				((Configuracoes.Library.MasterPages.Cadastro)this.Master).Salvo = true;

				// Reopens this page in include mode and carries over the location fields, so the
				// next class can be entered for the same location without going back to the query
				// page.
				Response.Redirect(Utilitarios.Redirecionar(this.Page.Request.Path, AcoesPagina.Incluir, "IdLocal", this.idLocal, "IdIntegracao", this.txtIdIntegracaoInst.Text, "NomeLocal", this.txtRazaoSocialInst.Text));
			}
		}

        /// <summary>
        /// Preenche a tela do popup com o histórico dos dados
        /// </summary>
        /// <param name="funcionalidade">Id da tabela</param>
        /// <param name="tituloPopup">Texto a ser exibido no titulo do popup</param>
        private void ChamaPopupHistorico(ControleAcesso.Classes.DominioCA.DomFuncionalidadeModuloCF funcionalidade, string tituloPopup)
        {
            // Opens the audit query page in a modal popup. The table is identified by the hash
            // code of the enum value, and the record by the current Id, which is null while
            // including.
            try
            {
                Hashtable parametros = new Hashtable();
                parametros.Add("Sigla", this.SiglaModulo);
                parametros.Add("Func", funcionalidade.GetHashCode().ToString());
                parametros.Add("Id1", Request.QueryString["Id"]);
                parametros.Add("Titulo", tituloPopup);
                parametros.Add("GeraPostBackVolta", "n");

                Lib.PopUpModalDX.CriarPopupModal(popUp, 450, 770, true, true, DevExpress.Web.PopupVerticalAlign.WindowCenter,
                    "Histórico", Utilitarios.RedirecionarOutroModulo("/ControleAcesso/WebForms/Auditoria/ConsAuditoria.aspx", AcoesPagina.Consultar, parametros));
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

        #region Métodos Auxiliares do Popup

        /// <summary>
        /// Rebuilds the level list and clears the series list, since a series is only valid for one
        /// level. Outside view mode it loads the levels offered for the location. Outside include
        /// mode it also adds the record's own level when that list lacks it, so that setting
        /// SelectedValue in PreparaAlteracao does not throw. Errors are rethrown as a new exception
        /// that carries only the message.
        /// </summary>
        private void CarregaNiveis(string idLocal)
        {
            try
            {
                this.ddlNivelEnsino.Items.Clear();
                this.ddlSerie.Items.Clear();

                // With no location, both lists are left empty.
                if (!String.IsNullOrEmpty(idLocal))
                {
                    if (Utilitarios.GetAcao() != AcoesPagina.Visualizar)
                    {
                        Classes.EscLocalSerie.ESCLOCALSERIE DAOEscLocalSerie = new Classes.EscLocalSerie.ESCLOCALSERIE();
                        this.ddlNivelEnsino.Items.AddRange(DAOEscLocalSerie.GetListaEscNivelByLocal(idLocal, "1"));
                    }

                    if (Utilitarios.GetAcao() != AcoesPagina.Incluir)
                    {
                        // Depends on DadosPesquisa and the query-string Id, just as
                        // PreparaAlteracao does.
                        Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTARow registro = ((Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTADataTable)this.DadosPesquisa).FindByIDTURMA(decimal.Parse(Request.QueryString["Id"]));
                        System.Web.UI.WebControls.ListItem itemNivel = this.ddlNivelEnsino.Items.FindByValue(registro.IDNIVEL.ToString());
                        if (itemNivel == null)
                        {
                            this.ddlNivelEnsino.Items.Add(new System.Web.UI.WebControls.ListItem(registro.DESCRICAONIVEL, registro.IDNIVEL.ToString()));
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Works like CarregaNiveis for the series list. It needs both a location and a level, and
        /// without either one the list stays empty. The value it adds for the record uses the same
        /// four-part "IDLOCAL;IDSERIE;IDMODALIDADE;IDTURNO" format as the loaded items, so
        /// FindByValue and the selection in PreparaAlteracao match.
        /// </summary>
        private void CarregaSerieCurso(string idLocal, string idNivel)
        {
            try
            {
                this.ddlSerie.Items.Clear();

                if (!String.IsNullOrEmpty(idLocal) && !String.IsNullOrEmpty(idNivel))
                {
                    if (Utilitarios.GetAcao() != AcoesPagina.Visualizar)
                    {
                        Classes.EscLocalSerie.ESCLOCALSERIE DAOEscLocalSerie = new Classes.EscLocalSerie.ESCLOCALSERIE();
                        this.ddlSerie.Items.AddRange(DAOEscLocalSerie.GetListaEscLocalSerieByLocal(idLocal, idNivel, "1"));
                    }

                    if (Utilitarios.GetAcao() != AcoesPagina.Incluir)
                    {
                        Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTARow registro = ((Classes.EscTurma.DsESCTURMA.ESCTURMA_CONSULTADataTable)this.DadosPesquisa).FindByIDTURMA(decimal.Parse(Request.QueryString["Id"]));
                        System.Web.UI.WebControls.ListItem itemSerie = this.ddlSerie.Items.FindByValue(registro.IDLOCAL.ToString() + ";" + registro.IDSERIE.ToString() + ";" + registro.IDMODALIDADE.ToString() + ";" + registro.IDTURNO);
                        if (itemSerie == null)
                        {
                            this.ddlSerie.Items.Add(new System.Web.UI.WebControls.ListItem(registro.DESCRICAODETALHADA, registro.IDLOCAL.ToString() + ";" + registro.IDSERIE.ToString() + ";" + registro.IDMODALIDADE.ToString() + ";" + registro.IDTURNO));
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Templates are loaded only in modes where they can be applied. In view mode the template
        /// controls are hidden, and the list is left as it was.
        /// </summary>
        private void CarregaTemplates()
        {
            try
            {
                if (Utilitarios.GetAcao() != AcoesPagina.Visualizar)
                {
                    this.ddlTemplate.Items.Clear();
                    Classes.EscTemplateHor.ESCTEMPLATEHOR DAOEscTemplateHor = new Classes.EscTemplateHor.ESCTEMPLATEHOR();
                    this.ddlTemplate.Items.AddRange(DAOEscTemplateHor.GetListaEscTemplate(null, null, "1"));
                }
            }
            catch (Exception erro)
            {
                throw new Exception(erro.Message);
            }
        }

        /// <summary>
        /// Merges a template's slots into the current schedule. It uses the first template row,
        /// then finds the series record from the selected series value to check which weekend days
        /// are allowed. If the series does not allow a day that the template uses, it alerts and
        /// returns before changing anything. Errors, such as no series being selected or no
        /// matching row, become an alert.
        /// </summary>
        private void AplicarTemplate(string idTemplate)
        {
            try
            {
                Classes.EscTemplateHor.ESCTEMPLATEHOR DAOEscTemplateHor = new Classes.EscTemplateHor.ESCTEMPLATEHOR();
                Classes.EscTemplateHor.DsESCTEMPLATEHOR.ESCTEMPLATEHORRow dr = DAOEscTemplateHor.GetEscTemplateHor(idTemplate, null, null)[0];

                //busca o registro da Série que a turma em edição está associada para se basear no atendimento sabádo e domingo
                Classes.EscLocalSerie.ESCLOCALSERIE DAOEscLocalSerie = new Classes.EscLocalSerie.ESCLOCALSERIE();

                string IDLOCAL, IDSERIE, IDMODALIDADE, IDTURNO;
                string[] valores = this.ddlSerie.SelectedValue.Split(';');
                IDLOCAL = valores[0];
                IDSERIE = valores[1];
                IDMODALIDADE = valores[2];
                IDTURNO = valores[3];

                Classes.EscLocalSerie.DsESCLOCALSERIE.ESCLOCALSERIE_CONSULTADataTable dtEscLocalSerie = DAOEscLocalSerie.GetEscLocalSerie(IDLOCAL, null, null, IDSERIE, IDMODALIDADE, IDTURNO, null, null, null);

                // Checks Saturday first. For example, a series with ATVSAB 0 and a template with
                // SAB_NOT 1 is refused even when every other slot would fit.
                if (dtEscLocalSerie[0].ATVSAB == 0 && (dr.SAB_MAT == 1 || dr.SAB_VES == 1 || dr.SAB_NOT == 1))
                {
                    Utilitarios.Alerta(this.txtCodTurma, "O Sábado não está permitido para essa série ! Selecione um template que não possua sábado.");
                    return;
                }

                if (dtEscLocalSerie[0].ATVDOM == 0 && (dr.DOM_MAT == 1 || dr.DOM_VES == 1 || dr.DOM_NOT == 1))
                {
                    Utilitarios.Alerta(this.txtCodTurma, "O Domingo não está permitido para essa série ! Selecione um template que não possua domingo.");
                    return;
                }

                // Começa aplicar os horários no checkbox
                if (!chkSEG_MAT.Checked && dr.SEG_MAT == 1) chkSEG_MAT.Checked = true;
                if (!chkSEG_VES.Checked && dr.SEG_VES == 1) chkSEG_VES.Checked = true;
                if (!chkSEG_NOT.Checked && dr.SEG_NOT == 1) chkSEG_NOT.Checked = true;
                if (!chkTER_MAT.Checked && dr.TER_MAT == 1) chkTER_MAT.Checked = true;
                if (!chkTER_VES.Checked && dr.TER_VES == 1) chkTER_VES.Checked = true;
                if (!chkTER_NOT.Checked && dr.TER_NOT == 1) chkTER_NOT.Checked = true;
                if (!chkQUA_MAT.Checked && dr.QUA_MAT == 1) chkQUA_MAT.Checked = true;
                if (!chkQUA_VES.Checked && dr.QUA_VES == 1) chkQUA_VES.Checked = true;
                if (!chkQUA_NOT.Checked && dr.QUA_NOT == 1) chkQUA_NOT.Checked = true;
                if (!chkQUI_MAT.Checked && dr.QUI_MAT == 1) chkQUI_MAT.Checked = true;
                if (!chkQUI_VES.Checked && dr.QUI_VES == 1) chkQUI_VES.Checked = true;
                if (!chkQUI_NOT.Checked && dr.QUI_NOT == 1) chkQUI_NOT.Checked = true;
                if (!chkSEX_MAT.Checked && dr.SEX_MAT == 1) chkSEX_MAT.Checked = true;
                if (!chkSEX_VES.Checked && dr.SEX_VES == 1) chkSEX_VES.Checked = true;
                if (!chkSEX_NOT.Checked && dr.SEX_NOT == 1) chkSEX_NOT.Checked = true;
                if (!chkSAB_MAT.Checked && dr.SAB_MAT == 1) chkSAB_MAT.Checked = true;
                if (!chkSAB_VES.Checked && dr.SAB_VES == 1) chkSAB_VES.Checked = true;
                if (!chkSAB_NOT.Checked && dr.SAB_NOT == 1) chkSAB_NOT.Checked = true;
                if (!chkDOM_MAT.Checked && dr.DOM_MAT == 1) chkDOM_MAT.Checked = true;
                if (!chkDOM_VES.Checked && dr.DOM_VES == 1) chkDOM_VES.Checked = true;
                if (!chkDOM_NOT.Checked && dr.DOM_NOT == 1) chkDOM_NOT.Checked = true;

                Utilitarios.Alerta(this.txtCodTurma, "Horários do Template selecionado foram aplicados na Turma!");
            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

        /// <summary>
        /// Gives checked slots a blue border and unchecked slots a transparent one. Code that
        /// changes check states does not update the borders, so every path that changes them calls
        /// this method afterwards.
        /// </summary>
        private void PintarCheckBox()
        {
            try
            {
                System.Drawing.Color corPreechido = System.Drawing.Color.Blue;
                System.Drawing.Color corPadrao = System.Drawing.Color.Transparent;

                chkSEG_MAT.BorderColor = chkSEG_MAT.Checked ? corPreechido : corPadrao;
                chkSEG_VES.BorderColor = chkSEG_VES.Checked ? corPreechido : corPadrao;
                chkSEG_NOT.BorderColor = chkSEG_NOT.Checked ? corPreechido : corPadrao;

                chkTER_MAT.BorderColor = chkTER_MAT.Checked ? corPreechido : corPadrao;
                chkTER_VES.BorderColor = chkTER_VES.Checked ? corPreechido : corPadrao;
                chkTER_NOT.BorderColor = chkTER_NOT.Checked ? corPreechido : corPadrao;

                chkQUA_MAT.BorderColor = chkQUA_MAT.Checked ? corPreechido : corPadrao;
                chkQUA_VES.BorderColor = chkQUA_VES.Checked ? corPreechido : corPadrao;
                chkQUA_NOT.BorderColor = chkQUA_NOT.Checked ? corPreechido : corPadrao;

                chkQUI_MAT.BorderColor = chkQUI_MAT.Checked ? corPreechido : corPadrao;
                chkQUI_VES.BorderColor = chkQUI_VES.Checked ? corPreechido : corPadrao;
                chkQUI_NOT.BorderColor = chkQUI_NOT.Checked ? corPreechido : corPadrao;

                chkSEX_MAT.BorderColor = chkSEX_MAT.Checked ? corPreechido : corPadrao;
                chkSEX_VES.BorderColor = chkSEX_VES.Checked ? corPreechido : corPadrao;
                chkSEX_NOT.BorderColor = chkSEX_NOT.Checked ? corPreechido : corPadrao;

                chkSAB_MAT.BorderColor = chkSAB_MAT.Checked ? corPreechido : corPadrao;
                chkSAB_VES.BorderColor = chkSAB_VES.Checked ? corPreechido : corPadrao;
                chkSAB_NOT.BorderColor = chkSAB_NOT.Checked ? corPreechido : corPadrao;

                chkDOM_MAT.BorderColor = chkDOM_MAT.Checked ? corPreechido : corPadrao;
                chkDOM_VES.BorderColor = chkDOM_VES.Checked ? corPreechido : corPadrao;
                chkDOM_NOT.BorderColor = chkDOM_NOT.Checked ? corPreechido : corPadrao;

            }
            catch (Exception erro)
            {
                Utilitarios.Alerta(this.txtCodTurma, Utilitarios.MensagemErro(erro));
            }
        }

        #endregion

        #endregion
    }

}
