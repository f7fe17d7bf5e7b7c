/*
 * Code-behind for a form that includes, alters or only shows one teaching-institution record (an
 * ESCLOCAL row) along with the person's postal addresses, electronic addresses and telephones. On
 * the first request it reads Id and IdPessoa from the query string into ViewState, loads the three
 * child tables into Session, and prepares the form for the action returned by Utilitarios.GetAcao.
 * On every postback it rebinds the three grids from those Session tables. Child rows are included
 * or altered in modal popup pages opened with CallBack=CallBackAtualizaForm, while deletions only
 * mark rows in the Session tables. Nothing is written until Salvar, which saves the main row and
 * then the pending child changes in one Oracle transaction, and clears the Session tables after
 * commit.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;
using Configuracoes.Classes.EscLocal;
using Configuracoes.Classes.PessoaEndereco;
using Configuracoes.Classes.PessoaEnderecoEletronico;
using Configuracoes.Classes.PessoaTelefone;
using ControleAcesso.Classes;
using DominioCA = ControleAcesso.Classes.DominioCA;
using DevExpress.Web;
using Lib;
using Utils;
using Utils.Classes;

namespace Configuracoes.WebForms.EscLocal
{
    public partial class CadEscLocal : CadastroBase
    {      
        /// <summary>
        /// Consultation page that btnFechar and a save with close redirect to, passing the current
        /// idLocal when there is one.
        /// </summary>
        public const string PaginaConsulta = "/WebForms/EscLocal/ConsEscLocal.aspx";
        
     
        /// <summary>
        /// Id of the ESCLOCAL row being edited, kept in ViewState so it survives postbacks.
        /// Page_Load sets it to 0 when no Id is in the query string. Salvar replaces it with the id
        /// returned by the insert.
        /// </summary>
        private decimal idLocal
        {
            get
            {
                return (decimal)Utilitarios.GetViewState(ViewState, "idLocal", false);
            }
            set
            {
                Utilitarios.AddViewState(ViewState, "idLocal", value);
            }
        }

        /// <summary>
        /// Id of the person that owns the child rows. It is the key half used by the FindBy lookups
        /// in the Exclui methods and the IdPessoa passed to the popups. On inclusion it stays 0
        /// until Salvar reads the new id from Gravar.
        /// </summary>
        private decimal idPessoa
        {
            get
            {
                return (decimal)Utilitarios.GetViewState(ViewState, "idPessoa", false);
            }
            set
            {
                Utilitarios.AddViewState(ViewState, "idPessoa", value);
            }
        }

        /// <summary>
        /// The child tables live in Session under fixed keys rather than in ViewState. All
        /// instances of this page within one user session therefore share the same tables. They
        /// hold pending changes (row states) until Salvar or LimpaSessoes.
        /// </summary>
        private DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable pessoaEndereco
        {
            get {
                return (DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable)Session["pessoaEndereco"];                
            }
            set
            {
                Session.Add("pessoaEndereco", value);
            }
        }

        private DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable pessoaEnderecoEletronico
        {
            get
            {
                return (DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable)Session["pessoaEnderecoEletronico"];
            }
            set
            {
                Session.Add("pessoaEnderecoEletronico", value);
            }
        }

        private DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable pessoaTelefone
        {
            get
            {
                return (DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable)Session["pessoaTelefone"];
            }
            set
            {
                Session.Add("pessoaTelefone", value);
            }
        }

        /// <summary>
        /// Maps each address id held in memory (IDMEMORIA) to the id returned by the insert
        /// (IDRETORNOSP). Salvar fills it while inserting new addresses and then reads it to
        /// repoint telephone rows at those addresses.
        /// </summary>
        private DsPESSOAENDERECO.CorrelacaoDataTable correlacao
        {
            get
            {
                return Utilitarios.GetSession<DsPESSOAENDERECO.CorrelacaoDataTable>(Page, "correlacao", false);
            }

            set
            {
                Utilitarios.AddSession(Page, "correlacao", value);
            }
        }

        private string chamadaPopUp
        {
            get
            {
                return (string)Utilitarios.GetViewState(ViewState, "chamadaPopUp", false);
            }
            set
            {
                Utilitarios.AddViewState(ViewState, "chamadaPopUp", value);
            }
        }

        /// <summary>
        /// Emits the client function CallBackAtualizaForm, whose name every popup URL passes as
        /// CallBack. When it runs, it clicks the hidden btnGeraPostBack, which posts the page back
        /// so Page_Load rebinds the grids. ClientID is read at render time, so the script targets
        /// the button's real client id.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            StringBuilder sb = new StringBuilder();            
            sb.Append("<script language='javascript'>" +
                      "function CallBackAtualizaForm(sender) {");                                   
            sb.Append("document.getElementById('" + btnGeraPostBack.ClientID + "').click();" +
                      "};" +
                      "</script>");
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "CallBack", sb.ToString(), false);
            base.OnPreRender(e);
        }

        /// <summary>
        /// The master page title depends on the action: Incluir, Alterar, and any other action
        /// falls to the "Visualizar" title.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {            
            ((Library.MasterPages.Cadastro)Master).Titulo = Utilitarios.GetAcao() == AcoesPagina.Incluir ? "Incluir Instituições de Ensino" :
                                                            Utilitarios.GetAcao() == AcoesPagina.Alterar ? "Alterar Instituições de Ensino" : "Visualizar Instituições de Ensino";
            // The ids and child tables are loaded only on the first request. Later requests rely
            // on ViewState and Session, so reloading here would discard pending deletions and
            // popup changes.
            if (!IsPostBack)
            {
                // Convert.ToDecimal throws on a non-numeric Id. That exception is not caught here.
                if (Request.QueryString["Id"] != null)
                    idLocal = Convert.ToDecimal(Request.QueryString["Id"]);
                else
                    idLocal = 0;

                if (Request.QueryString["IdPessoa"] != null)
                    idPessoa = Convert.ToDecimal(Request.QueryString["IdPessoa"]);
                else
                    idPessoa = 0;

                // The child tables are loaded before the Prepara methods run. PreparaVisualizacao
                // then disables the include buttons that BindItens leaves alone.
                AtualizaEndereco();
                AtualizaEnderecoEletronico();
                AtualizaTelefone();
                
                if (Utilitarios.GetAcao() == AcoesPagina.Alterar)
                {
                    PreparaAlteracao();
                }
                else
                {
                    if (Utilitarios.GetAcao() == AcoesPagina.Visualizar)
                    {
                        PreparaVisualizacao();
                    }
                    else
                    {
                        if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                        {
                            PreparaInclusao();
                        }
                    }
                }                
                ASPxPageControl1.ActiveTabIndex = 0;
                ScriptManager.GetCurrent(Page).SetFocus(txtIDIntegracao);                
            }
            else
            {
                // On every postback, including the one forced by CallBackAtualizaForm, all three
                // grids are rebound from the Session tables. The Enabled state of the alter and
                // exclude buttons is recomputed at the same time.
                BindItens(1);
                BindItens(2);
                BindItens(3);
            }
        }

        protected void btnSalvarNovo_Click(object sender, EventArgs e)
        {
            Salvar(false);
        }

        protected void btnSalvarFechar_Click(object sender, EventArgs e)
        {
            Salvar(true);
        }

        protected void btnFechar_Click(object sender, EventArgs e)
        {
            // The Session tables are cleared before leaving, so pending unsaved child changes are
            // discarded and the next page instance starts fresh.
            LimpaSessoes();
            Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Pesquisar, "Id", idLocal.ToString()));
        }

        protected void btnExcluirEnd_Click(object sender, EventArgs e)
        {
            // Deletion only marks rows in the Session table. The database changes when Salvar
            // runs.
            if (grdEndereco.Selection.Count != 0)
            {
                ExcluiEndereco();
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista os registros que deseja excluir!");
            }
        }

        protected void btnExcluirEndElet_Click(object sender, EventArgs e)
        {
            if (grdEnderecoEletronico.Selection.Count != 0)
            {
                ExcluiEnderecoEletronico();
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista os registros que deseja excluir!");
            }
        }

        protected void btnAlterarEnd_Click(object sender, EventArgs e)
        {
            if (grdEndereco.Selection.Count != 0)
            {
                // Only the first selected visible row is edited. The break stops after opening one
                // popup, even when several rows are selected.
                for (int i = 0; i < grdEndereco.VisibleRowCount; i++)
                {
                    if (grdEndereco.Selection.IsRowSelected(i))
                    {
                        // acao=3 opens the popup in alter mode; the inclusion handlers pass
                        // acao=2. The person and address ids come from the grid row, not from the
                        // page fields.
                        PopUpModalDX.CriarPopupModal(popUp, 450, 1000, true, true, PopupVerticalAlign.WindowCenter, "Alterar Endereço", "../PopUp/PopUpCadEndereco.aspx?acao=3&CallBack=CallBackAtualizaForm&IdPessoa=" + grdEndereco.GetRowValues(i, "IDPESSOA").ToString() + "&IdPessoaEndereco=" + grdEndereco.GetRowValues(i, "IDPESSOAENDERECO"));
                        break;
                    }
                }
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista o registro que deseja alterar!");
            }
        }

        protected void btnIncluirEnd_Click(object sender, EventArgs e)
        {           
            // idPessoa is 0 during an inclusion that has not been saved yet. InsereChavePaiFilhos
            // later rewrites IDPESSOA on the Session rows once the real id is known.
            PopUpModalDX.CriarPopupModal(popUp, 450, 1000, true, true, PopupVerticalAlign.WindowCenter, "Incluir Endereço", "../PopUp/PopUpCadEndereco.aspx?acao=2&CallBack=CallBackAtualizaForm&IdPessoa=" + idPessoa.ToString());
        }

        protected void btnAltEndElet_Click(object sender, EventArgs e)
        {
            if (grdEnderecoEletronico.Selection.Count != 0)
            {
                for (int i = 0; i < grdEnderecoEletronico.VisibleRowCount; i++)
                {
                    if (grdEnderecoEletronico.Selection.IsRowSelected(i))
                    {
                        PopUpModalDX.CriarPopupModal(popUp, 300, 700, true, true, PopupVerticalAlign.WindowCenter, "Alterar Endereço Eletrônico", "../PopUp/PopUpCadEnderecoEletronico.aspx?acao=3&CallBack=CallBackAtualizaForm&IdPessoa=" + grdEnderecoEletronico.GetRowValues(i, "IDPESSOA").ToString() + "&IdPessoaEnderecoEletronico=" + grdEnderecoEletronico.GetRowValues(i, "IDPESSOAENDERECOELETRONICO"));
                        break;
                    }
                }
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista o registro que deseja alterar!");
            }
        }

        protected void btnIncluirEndElet_Click(object sender, EventArgs e)
        {
            PopUpModalDX.CriarPopupModal(popUp, 300, 700, true, true, PopupVerticalAlign.WindowCenter, "Incluir Endereço Eletrônico", "../PopUp/PopUpCadEnderecoEletronico.aspx?acao=2&CallBack=CallBackAtualizaForm&IdPessoa=" + idPessoa.ToString());
        }

        protected void btnIncluirTel_Click(object sender, EventArgs e)
        {            
            PopUpModalDX.CriarPopupModal(popUp, 300, 700, true, true, PopupVerticalAlign.WindowCenter, "Incluir Telefone", "../PopUp/PopUpCadTelefone.aspx?acao=2&CallBack=CallBackAtualizaForm&IdPessoa=" + idPessoa.ToString());
        }

        protected void btnAlterarTel_Click(object sender, EventArgs e)
        {
            if (grdTelefone.Selection.Count != 0)
            {
                for (int i = 0; i < grdTelefone.VisibleRowCount; i++)
                {
                    if (grdTelefone.Selection.IsRowSelected(i))
                    {
                        PopUpModalDX.CriarPopupModal(popUp, 300, 700, true, true, PopupVerticalAlign.WindowCenter, "Alterar Telefone", "../PopUp/PopUpCadTelefone.aspx?acao=3&CallBack=CallBackAtualizaForm&IdPessoa=" + grdTelefone.GetRowValues(i, "IDPESSOA").ToString() + "&IdPessoaTelefone=" + grdTelefone.GetRowValues(i, "IDPESSOATELEFONE"));
                        break;
                    }
                }
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista o registro que deseja alterar!");
            }
        }

        protected void btnExcluirTel_Click(object sender, EventArgs e)
        {
            if (grdTelefone.Selection.Count != 0)
            {
                ExcluiTelefone();
            }
            else
            {
                Utilitarios.Alerta(txtNomeRSocial, "Selecione na lista os registros que deseja excluir!");
            }
        }

        /// <summary>
        /// Intentionally empty: the postback this button triggers is enough, because Page_Load
        /// rebinds the grids on every postback.
        /// </summary>
        protected void btnGeraPostBack_Click(object sender, EventArgs e)
        {            
        }

        #region Metodos

        /// <summary>
        /// CarregaEsfera runs first so rbEsfera has its items before the row values are applied to
        /// the page. If the row is not found in DadosPesquisa, dr is null and
        /// Utilitarios.PreparaAlteracao receives null.
        /// </summary>
        private void PreparaAlteracao()
        {
            try
            {                
                CarregaEsfera();
                // DadosPesquisa comes from the base class and is cast to the ESCLOCAL table. The
                // row is looked up by idLocal from the query string.
                DsESCLOCAL.ESCLOCALRow dr = ((DsESCLOCAL.ESCLOCALDataTable)DadosPesquisa).FindByIDLOCAL(idLocal);
                Utilitarios.PreparaAlteracao(Page, dr);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }            
        }

        private void PreparaInclusao()
        {
            try
            {
                CarregaEsfera();
                Utilitarios.PreparaInclusao(Page);
                // There is no saved record to audit yet, so the history button is disabled on
                // inclusion.
                btnHistorico.Enabled = false;
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }            
        }

        /// <summary>
        /// Read-only mode. It disables every button that would change data, including the include
        /// and save buttons that BindItens does not touch. Any later BindItens call keeps alter and
        /// exclude disabled through its own visualization check.
        /// </summary>
        private void PreparaVisualizacao()
        {
            try
            {
                CarregaEsfera();
                DsESCLOCAL.ESCLOCALRow dr = ((DsESCLOCAL.ESCLOCALDataTable)DadosPesquisa).FindByIDLOCAL(idLocal);
                Utilitarios.PreparaVisualizacao(Page, dr);
                btnIncluirEnd.Enabled = false;
                btnAlterarEnd.Enabled = false;
                btnExcluirEnd.Enabled = false;
                btnIncluirEndElet.Enabled = false;
                btnAlterarEndElet.Enabled = false;
                btnExcluirEndElet.Enabled = false;
                btnIncluirTel.Enabled = false;
                btnAlterarTel.Enabled = false;
                btnExcluirTel.Enabled = false;
                btnSalvarNovo.Enabled = false;
                btnSalvarFechar.Enabled = false;
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }           
        }

        /// <summary>
        /// Clears the list first so repeated calls do not duplicate the options.
        /// </summary>
        private void CarregaEsfera()
        {
            rbEsfera.Items.Clear();
            rbEsfera.Items.AddRange(Dominio.GetDominio(Dominio.Dominios.DomEsferaGoverno));
        }               

        /// <summary>
        /// Loads the person's addresses into Session and binds grid 1. With idPessoa 0 the result
        /// is whatever getPessoaEnderecoByIdPessoa returns for 0. Errors are shown as an alert,
        /// leaving the previous Session table in place.
        /// </summary>
        private void AtualizaEndereco()
        {
            try
            {                
                PESSOAENDERECO pessoa = new PESSOAENDERECO();
                pessoaEndereco = pessoa.getPessoaEnderecoByIdPessoa(idPessoa);                
                BindItens(1);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }
        }

        private void AtualizaEnderecoEletronico()
        {
            try
            {
                PESSOAENDERECOELETRONICO pessoa = new PESSOAENDERECOELETRONICO();
                // This loader and the telephone loader take the id as a string, while the address
                // loader takes the decimal.
                pessoaEnderecoEletronico = pessoa.getPessoaEnderecoEletronicoByIdPessoa(idPessoa.ToString());
                BindItens(2);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }
        }

        private void AtualizaTelefone()
        {
            try
            {
                PESSOATELEFONE pessoa = new PESSOATELEFONE();
                pessoaTelefone = pessoa.getPessoaTelefoneByIDPessoa(idPessoa.ToString());
                BindItens(3);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// tipo selects the grid: 1 addresses, 2 electronic addresses, 3 telephones. Any other
        /// value binds nothing. Each grid is bound to its Session table, and its alter and exclude
        /// buttons are enabled only when that table exists, has rows, and the action is not
        /// Visualizar.
        /// </summary>
        private void BindItens(short tipo)
        {
            try
            {
                Boolean flagVisualizacao = Utilitarios.GetAcao() == AcoesPagina.Visualizar;
                if (tipo == 1)
                {
                    // KeyFieldName must be set before binding so the grid's Selection and
                    // GetRowValues work on the row key.
                    grdEndereco.KeyFieldName = "IDPESSOAENDERECO";
                    grdEndereco.DataSource = pessoaEndereco;                    
                    grdEndereco.DataBind();
                    // DataTable.Rows.Count also counts rows marked Deleted until AcceptChanges. A
                    // table whose rows were all deleted in this session still enables these
                    // buttons.
                    btnAlterarEnd.Enabled = ((pessoaEndereco != null) && (pessoaEndereco.Rows.Count > 0) && !flagVisualizacao);
                    btnExcluirEnd.Enabled = ((pessoaEndereco != null) && (pessoaEndereco.Rows.Count > 0) && !flagVisualizacao);
                }
                if (tipo == 2)
                {
                    grdEnderecoEletronico.KeyFieldName = "IDPESSOAENDERECOELETRONICO";
                    grdEnderecoEletronico.DataSource = pessoaEnderecoEletronico;                    
                    grdEnderecoEletronico.DataBind();
                    btnAlterarEndElet.Enabled = ((pessoaEnderecoEletronico != null) && (pessoaEnderecoEletronico.Rows.Count > 0) && !flagVisualizacao);
                    btnExcluirEndElet.Enabled = ((pessoaEnderecoEletronico != null) && (pessoaEnderecoEletronico.Rows.Count > 0) && !flagVisualizacao);
                }
                if (tipo == 3)
                {
                    grdTelefone.KeyFieldName = "IDPESSOATELEFONE";
                    grdTelefone.DataSource = pessoaTelefone;                    
                    grdTelefone.DataBind();
                    btnAlterarTel.Enabled = ((pessoaTelefone != null) && (pessoaTelefone.Rows.Count > 0) && !flagVisualizacao);
                    btnExcluirTel.Enabled = ((pessoaTelefone != null) && (pessoaTelefone.Rows.Count > 0) && !flagVisualizacao);
                }
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }            
        }

        /// <summary>
        /// Deletes the selected addresses from the Session table only. Each id is collected from
        /// the selected visible rows, then looked up by the composite key (idPessoa,
        /// IDPESSOAENDERECO).
        /// </summary>
        private void ExcluiEndereco()
        {
            try
            {                 
                // ids stays null when nothing is selected, which skips the delete loop entirely.
                string ids = null;
                for (int i = 0; i < grdEndereco.VisibleRowCount; i++)
                {                    
                    if (grdEndereco.Selection.IsRowSelected(i))
                    {                        
                        // Each id is prefixed with a separator. For selected ids 5 and 9 the
                        // string becomes ";5;9", which splits into "", "5" and "9".
                        ids += ";" + grdEndereco.GetRowValues(i, "IDPESSOAENDERECO");                       
                    }
                }
                if (ids != null)
                {                                                       
                    string[] arrayIds = ids.Split(';');
                    foreach (string s in arrayIds)
                    {
                        // Skips the empty first element produced by the leading separator.
                        if (s.Trim() != "")
                        {
                            // The key uses the page's idPessoa, so a row whose IDPESSOA differs is
                            // not found. dr is then null, the Delete call throws, and the catch
                            // shows the error.
                            DsPESSOAENDERECO.PESSOAENDERECO_CONSULTARow dr = pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, Convert.ToDecimal(s));
                            // DataRow.Delete marks a row loaded from the database as Deleted, so
                            // Salvar sends it through GetChanges(Deleted). A row added in this
                            // session and not yet accepted is removed outright.
                            dr.Delete();
                        }
                    }
                }
                // Rebinds so the grid no longer shows the deleted rows.
                BindItens(1);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }           
        }

        /// <summary>
        /// Same pattern as ExcluiEndereco, applied to the electronic-address grid and table with
        /// key (idPessoa, IDPESSOAENDERECOELETRONICO).
        /// </summary>
        private void ExcluiEnderecoEletronico()
        {
            try
            {
                string ids = null;
                for (int i = 0; i < grdEnderecoEletronico.VisibleRowCount; i++)
                {
                    if (grdEnderecoEletronico.Selection.IsRowSelected(i))
                    {
                        ids += ";" + grdEnderecoEletronico.GetRowValues(i, "IDPESSOAENDERECOELETRONICO");
                    }
                }
                if (ids != null)
                {
                    string[] arrayIds = ids.Split(';');
                    foreach (string s in arrayIds)
                    {
                        if (s.Trim() != "")
                        {
                            DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTARow dr = pessoaEnderecoEletronico.FindByIDPESSOAIDPESSOAENDERECOELETRONICO(idPessoa, Convert.ToDecimal(s));
                            dr.Delete();
                        }
                    }
                }
                BindItens(2);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }           
        }

        /// <summary>
        /// Same pattern as ExcluiEndereco, applied to the telephone grid and table with key
        /// (idPessoa, IDPESSOATELEFONE).
        /// </summary>
        private void ExcluiTelefone()
        {
            try
            {
                string ids = null;
                for (int i = 0; i < grdTelefone.VisibleRowCount; i++)
                {
                    if (grdTelefone.Selection.IsRowSelected(i))
                    {
                        ids += ";" + grdTelefone.GetRowValues(i, "IDPESSOATELEFONE");
                    }
                }
                if (ids != null)
                {
                    string[] arrayIds = ids.Split(';');
                    foreach (string s in arrayIds)
                    {
                        if (s.Trim() != "")
                        {
                            DsPESSOATELEFONE.PESSOATELEFONE_CONSULTARow dr = pessoaTelefone.FindByIDPESSOAIDPESSOATELEFONE(idPessoa, Convert.ToDecimal(s));
                            dr.Delete();
                        }
                    }
                }
                BindItens(3);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
            }            
        }

        /// <summary>
        /// Validates, then writes the main row and every pending child change on one connection and
        /// transaction, so a failure anywhere rolls back all of it. fechar chooses where to go
        /// afterwards: back to the consultation page, or a fresh inclusion form.
        /// </summary>
        private void Salvar(bool fechar)
        {
            try
            {
                // An empty string means every required field passed. Otherwise msg holds the
                // messages to show.
                string msg = Utilitarios.ValidaPreenchimento(Page);

                if (txtCNPJ.Text != String.Empty && !Validacoes.ValidarCnpj(txtCNPJ.Text))
                {
                    // The separator is the two characters backslash and n, which become a line
                    // break inside the JavaScript alert string. With an empty msg, the result is
                    // just the CNPJ message.
                    msg = msg.Equals(String.Empty) ? " - O C.N.P.J. Informado é Inválido!" : msg + "\\n - O C.N.P.J. Informado é Inválido!";
                }

                // Any validation message aborts before a connection is opened.
                if (msg == String.Empty)
                {
                    using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
                    {
                        OracleTransaction t = null;
                        try
                        {
                            conn.Open();
                            // The same conn and t go to every Gravar, Atualizar and Incluir call
                            // below, so they all commit or roll back together.
                            t = conn.BeginTransaction();

                            DsESCLOCAL.ESCLOCALRow dr = null;
                            ESCLOCAL escLocal = new ESCLOCAL();

                            // The Incluir and Alterar blocks are separate ifs. Any other action
                            // skips both and still saves the pending child changes.
                            if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                            {
                                // The new row starts with idLocal, which is 0 on a fresh
                                // inclusion. The real ids come back from Gravar.
                                dr = ((DsESCLOCAL.ESCLOCALDataTable)DadosPesquisa).NewESCLOCALRow();

                                dr.IDLOCAL = idLocal;                                
                                dr.IDINTEGRACAO = txtIDIntegracao.Text;                                
                                if (TxtCodINEP.Text != String.Empty)
                                    dr.IDINEP = TxtCodINEP.Text.Trim().ToUpper();
                                dr.ESFERA = Convert.ToDecimal(rbEsfera.SelectedValue);
                                // GetHashCode on an enum value returns its underlying integer, so
                                // this stores the numeric code of the enum member.
                                dr.ORIGEM = Dominio.DomOrigemCadastroEscLocal.Sistema_VTManager.GetHashCode();
                                dr.SITUACAO = Convert.ToDecimal(rbSituacao.SelectedValue);
                                dr.IDPESSOA = idPessoa;
                                dr.NOMEPESSOA = txtNomeRSocial.Text.Trim().ToUpper();                                
                                dr.IDEMPRESA = IdEmpresaLogada;
                                dr.IDUSUARIOREGISTRO = IdUsuarioLogado;
                                dr.ORIGEMCADASTRO = Dominio.DomOrigemCadastroPessoa.Sistema_VTManager.GetHashCode();

                                if (txtObservacao.Text != String.Empty)
                                    dr.OBSERVACAO = txtObservacao.Text;
                                dr.NOMEFANTASIA = txtNomeFantasia.Text.Trim().ToUpper();
                                if (txtCNPJ.Text != String.Empty)
                                    dr.CNPJ = txtCNPJ.Text;
                                if (txtNomeContato.Text != String.Empty)
                                    dr.NOMECONTATO = txtNomeContato.Text.Trim().ToUpper();
                                if (txtDepartamentoContato.Text != String.Empty)
                                    dr.DEPARTAMENTOCONTATO = txtDepartamentoContato.Text.Trim().ToUpper();
                                dr.ATTDADOSPRXLOGIN = Convert.ToDecimal(rbAttDadosPrxLogin.SelectedValue);
                                dr.ANOLETIVOVIGENTE = Convert.ToDecimal(txtAnoLetivoVigente.Text);

                                // Gravar returns the saved ids as one string separated by ";". The
                                // local id comes first and the person id second, for example
                                // "120;3456".
                                String idsSalvo = escLocal.Gravar(dr, AcoesPagina.Incluir, conn, t, IdEmpresaLogada, IdUsuarioLogado, SiglaModulo, Page.Request.UserHostName, Page.Request.Url.ToString());                                                        
                                ((DsESCLOCAL.ESCLOCALDataTable)DadosPesquisa).AddESCLOCALRow(dr);
                                dr.AcceptChanges();
                                // A string without a ";" makes aIds[1] throw, which rolls back the
                                // transaction.
                                string[] aIds = idsSalvo.Split(';');
                                idLocal = decimal.Parse(aIds[0]);
                                idPessoa = decimal.Parse(aIds[1]);
                                // Must run after idPessoa is updated and before the child tables
                                // are saved. Rows created while idPessoa was 0 then carry the new
                                // person id. Changing the field keeps Added rows in the Added
                                // state.
                                InsereChavePaiFilhos();
                            }
                            if (Utilitarios.GetAcao() == AcoesPagina.Alterar)
                            {
                                // Altering edits the row already held in DadosPesquisa, found by
                                // idLocal.
                                dr = ((DsESCLOCAL.ESCLOCALDataTable)DadosPesquisa).FindByIDLOCAL(idLocal);

                                dr.IDINTEGRACAO = txtIDIntegracao.Text;
                                // Unlike inclusion, an empty optional field here writes DB null
                                // with the SetXNull methods, so clearing a field on the form
                                // clears it in the record.
                                if (TxtCodINEP.Text != String.Empty)
                                    dr.IDINEP = TxtCodINEP.Text.Trim().ToUpper();
                                else
                                    dr.SetIDINEPNull();
                                dr.ESFERA = Convert.ToDecimal(rbEsfera.SelectedValue);
                                dr.SITUACAO = Convert.ToDecimal(rbSituacao.SelectedValue);
                                dr.IDPESSOA = idPessoa;
                                dr.NOMEPESSOA = txtNomeRSocial.Text.Trim().ToUpper();
                                if (txtObservacao.Text != String.Empty)
                                    dr.OBSERVACAO = txtObservacao.Text;
                                else
                                    dr.SetOBSERVACAONull();
                                dr.NOMEFANTASIA = txtNomeFantasia.Text.Trim().ToUpper();
                                if (txtCNPJ.Text != String.Empty)
                                    dr.CNPJ = txtCNPJ.Text;
                                else
                                    dr.SetCNPJNull();
                                if (txtNomeContato.Text != String.Empty)
                                    dr.NOMECONTATO = txtNomeContato.Text.Trim().ToUpper();
                                else
                                    dr.SetNOMECONTATONull();
                                if (txtDepartamentoContato.Text != String.Empty)
                                    dr.DEPARTAMENTOCONTATO = txtDepartamentoContato.Text.Trim().ToUpper();
                                else
                                    dr.SetDEPARTAMENTOCONTATONull();
                                // HABPRECADASTROALUNO is set only when altering.
                                dr.HABPRECADASTROALUNO = Convert.ToDecimal(rbHabPreCadastro.SelectedValue);
                                dr.ATTDADOSPRXLOGIN = Convert.ToDecimal(rbAttDadosPrxLogin.SelectedValue);
                                dr.ANOLETIVOVIGENTE = Convert.ToDecimal(txtAnoLetivoVigente.Text);
                                dr.IDUSUARIOREGISTRO = IdUsuarioLogado;

                                // AcceptChanges after Gravar leaves the row Unchanged in
                                // DadosPesquisa. A later save does not see it as modified.
                                escLocal.Gravar(dr, AcoesPagina.Alterar, conn, t, IdEmpresaLogada, IdUsuarioLogado, SiglaModulo, Page.Request.UserHostName, Page.Request.Url.ToString());                                                                                               
                                dr.AcceptChanges();
                            }                       

                            DataTable changesTable;
                            
                            // Electronic addresses are sent in one call with every pending change
                            // (deleted, modified and added rows together).
                            if (pessoaEnderecoEletronico != null)
                            {
                                changesTable = pessoaEnderecoEletronico.GetChanges();                                
                                if (changesTable != null)
                                {
                                    DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICODataTable pessoaEnd = new DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICODataTable();
                                    // Merge copies the changes into the base table type.
                                    // MissingSchemaAction.Ignore drops any columns of the
                                    // consultation table that the base table does not have, while
                                    // row states are kept.
                                    pessoaEnd.Merge(pessoaEnderecoEletronico.GetChanges(), true, MissingSchemaAction.Ignore);
                                    PESSOAENDERECOELETRONICO pessoaEndEle = new PESSOAENDERECOELETRONICO();
                                    pessoaEndEle.AtualizarPessoaEnderecoEletronico(pessoaEnd, conn, t);                                
                                }
                            }

                            // Deleted telephones are sent before any address changes. Modified and
                            // added telephones wait until after the address inserts, because they
                            // need correlacao.
                            if (pessoaTelefone != null)
                            {
                                changesTable = pessoaTelefone.GetChanges(DataRowState.Deleted);
                                if (changesTable != null)
                                {
                                    DsPESSOATELEFONE.PESSOATELEFONEDataTable pessoaTel = new DsPESSOATELEFONE.PESSOATELEFONEDataTable();
                                    pessoaTel.Merge(pessoaTelefone.GetChanges(DataRowState.Deleted), true, MissingSchemaAction.Ignore);
                                    PESSOATELEFONE pessoaTelefo = new PESSOATELEFONE();
                                    pessoaTelefo.AtualizarPessoaTelefone(pessoaTel, conn, t);
                                }
                            }

                            // Addresses are processed in three passes (deleted, then modified,
                            // then added), each with its own merged copy.
                            if(pessoaEndereco != null)
                            {
                                PESSOAENDERECO pessoaEnd = new PESSOAENDERECO();

                                changesTable = pessoaEndereco.GetChanges(DataRowState.Deleted);
                                if (changesTable != null)
                                {
                                    DsPESSOAENDERECO.PESSOAENDERECODataTable pessoa = new DsPESSOAENDERECO.PESSOAENDERECODataTable();
                                    pessoa.Merge(pessoaEndereco.GetChanges(DataRowState.Deleted), true, MissingSchemaAction.Ignore);
                                    pessoaEnd.AtualizarPessoaEndereco(pessoa, conn, t);
                                }

                                changesTable = pessoaEndereco.GetChanges(DataRowState.Modified);
                                if (changesTable != null)
                                {
                                    DsPESSOAENDERECO.PESSOAENDERECODataTable pessoa = new DsPESSOAENDERECO.PESSOAENDERECODataTable();
                                    pessoa.Merge(pessoaEndereco.GetChanges(DataRowState.Modified), true, MissingSchemaAction.Ignore);
                                    pessoaEnd.AtualizarPessoaEndereco(pessoa, conn, t);
                                }

                                changesTable = pessoaEndereco.GetChanges(DataRowState.Added);
                                if (changesTable != null)
                                {
                                    DsPESSOAENDERECO.PESSOAENDERECODataTable pessoa = new DsPESSOAENDERECO.PESSOAENDERECODataTable();
                                    pessoa.Merge(pessoaEndereco.GetChanges(DataRowState.Added), true, MissingSchemaAction.Ignore);

                                    // correlacao is recreated only when there are new addresses.
                                    // Otherwise it keeps whatever the Session holds: null after
                                    // LimpaSessoes, or a table left by an earlier run of Salvar
                                    // that failed.
                                    correlacao = new DsPESSOAENDERECO.CorrelacaoDataTable();

                                    foreach (DsPESSOAENDERECO.PESSOAENDERECORow row in pessoa)
                                    {                                        
                                        // Each new address is inserted one at a time. The row's
                                        // in-memory IDPESSOAENDERECO is recorded alongside the id
                                        // returned by IncluirPessoaEndereco. DB nulls in optional
                                        // columns are passed as null instead of reading the typed
                                        // property, which would throw.
                                        correlacao.AddCorrelacaoRow(row.IDPESSOAENDERECO, pessoaEnd.IncluirPessoaEndereco(row.IDPESSOA, row.IDPESSOAENDERECO, row.IDPAIS, row.UF, row.IDMUNICIPIO, row.IsLOGRADOURONull() ? null : row.LOGRADOURO, row.IsNUMERONull() ? null : row.NUMERO, row.IsBAIRRONull() ? null : row.BAIRRO, row.IsCOMPLEMENTONull() ? null : row.COMPLEMENTO, row.IsCEPNull() ? null : row.CEP, row.SITUACAO, row.PRINCIPAL, row.TIPO, conn, t));
                                    }                                   
                                }
                            }

                            if (pessoaTelefone != null)
                            {
                               
                                PESSOATELEFONE pessoaTel = new PESSOATELEFONE();   

                                changesTable = pessoaTelefone.GetChanges(DataRowState.Modified);
                                if (changesTable != null)
                                {
                                    DsPESSOATELEFONE.PESSOATELEFONEDataTable pessoa = new DsPESSOATELEFONE.PESSOATELEFONEDataTable();
                                    pessoa.Merge(pessoaTelefone.GetChanges(DataRowState.Modified), true, MissingSchemaAction.Ignore);
                                    // Telephones can point at an address by IDPESSOAENDERECO. When
                                    // that id belongs to an address inserted just above, it is
                                    // replaced by the new database id. Example: memory id 7 mapped
                                    // to 512 turns 7 into 512. Ids missing from correlacao are
                                    // left unchanged.
                                    if (correlacao != null)
                                    {
                                        for (int i = 0; i < pessoa.Rows.Count; i++)
                                        {
                                            if (!pessoa[i].IsIDPESSOAENDERECONull())
                                            {
                                                DataRow dr2 = correlacao.FindByIDMEMORIA(pessoa[i].IDPESSOAENDERECO);
                                                if (dr2 != null)
                                                {
                                                    pessoa[i].IDPESSOAENDERECO = Decimal.Parse(dr2["IDRETORNOSP"].ToString());
                                                }
                                            }
                                        }
                                    }
                                    pessoaTel.AtualizarPessoaTelefone(pessoa, conn, t);
                                }

                                // Added telephones get the same address-id remapping as modified
                                // ones before they are sent.
                                changesTable = pessoaTelefone.GetChanges(DataRowState.Added);
                                if (changesTable != null)
                                {
                                    DsPESSOATELEFONE.PESSOATELEFONEDataTable pessoa = new DsPESSOATELEFONE.PESSOATELEFONEDataTable();
                                    pessoa.Merge(pessoaTelefone.GetChanges(DataRowState.Added), true, MissingSchemaAction.Ignore);
                                    if (correlacao != null)
                                    {
                                        for (int i = 0; i < pessoa.Rows.Count; i++)
                                        {
                                            if (!pessoa[i].IsIDPESSOAENDERECONull())
                                            {
                                                DataRow dr2 = correlacao.FindByIDMEMORIA(pessoa[i].IDPESSOAENDERECO);
                                                if (dr2 != null)
                                                {
                                                    pessoa[i].IDPESSOAENDERECO = Decimal.Parse(dr2["IDRETORNOSP"].ToString());
                                                }
                                            }
                                        }
                                    }
                                    pessoaTel.AtualizarPessoaTelefone(pessoa, conn, t);
                                }
                            }                           

                            // Commit happens only after every child save succeeded. Any exception
                            // above skips it and reaches the rollback.
                            t.Commit();

                            // Cleared only after commit, so a failed save leaves the pending
                            // changes in Session for another try.
                            LimpaSessoes();                            

                            // When staying on the form for a new inclusion, the DadosPesquisa rows
                            // are cleared.
                            if (!fechar)
                            {                                
                                DadosPesquisa.Rows.Clear();
                            }
                        }
                        catch
                        {
                            // t is null when Open or BeginTransaction failed, so there is nothing
                            // to roll back. The rethrow sends the error to the outer catch, which
                            // alerts it.
                            if (t != null)
                                t.Rollback();
                            throw;
                        }
                    }
                }
                else
                {
                    Utilitarios.Alerta(txtNomeRSocial, msg);
                    return;
                }
            }
            catch (Exception ex)
            {
                // The return keeps the redirects below from running after any failure, so the user
                // stays on the form with its data.
                Utilitarios.Alerta(txtNomeRSocial, Utilitarios.MensagemErro(ex));
                return;
            }

            // The redirects sit outside the try. Response.Redirect(url) ends the response by
            // throwing ThreadAbortException, which the catch above would otherwise turn into an
            // alert.
            if (fechar)
            {
                Configuracoes.Library.MasterPages.Cadastro mp = (Library.MasterPages.Cadastro)this.Master;
                mp.Salvo = null;
                // After an inclusion, idLocal holds the new id, so the consultation page receives
                // it as well.
                if (idLocal > 0)
                    Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Pesquisar, "Id", idLocal.ToString()));
                else
                    Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Pesquisar));
            }
            else
            {
                // Salvo = true is set on the master page before reopening this page in Incluir
                // mode.
                Configuracoes.Library.MasterPages.Cadastro mp = (Library.MasterPages.Cadastro)this.Master;
                mp.Salvo = true;
                Response.Redirect(Utilitarios.Redirecionar(Page.Request.Path, AcoesPagina.Incluir));
            }            
        }

        /// <summary>
        /// Copies the person id returned by Gravar into every row of the three Session tables,
        /// whatever its row state. Salvar calls it only on inclusion, after idPessoa has been
        /// updated. Empty or null tables are skipped.
        /// </summary>
        private void InsereChavePaiFilhos()
        {
            if (pessoaEndereco != null && pessoaEndereco.Rows.Count > 0)
            {
                for (int i = 0; i < pessoaEndereco.Rows.Count; i++)
                        pessoaEndereco[i].IDPESSOA = idPessoa;
            }

            if (pessoaTelefone != null && pessoaTelefone.Rows.Count > 0)
            {
                for (int i = 0; i < pessoaTelefone.Rows.Count; i++)
                        pessoaTelefone[i].IDPESSOA = idPessoa;
            }

            if (pessoaEnderecoEletronico != null && pessoaEnderecoEletronico.Rows.Count > 0)
            {
                for (int i = 0; i < pessoaEnderecoEletronico.Rows.Count; i++)
                    pessoaEnderecoEletronico[i].IDPESSOA = idPessoa;
            }
        }      

        /// <summary>
        /// Session.Add with null replaces each stored table with null. The next load then starts
        /// without pending changes, and the null checks in Salvar and BindItens skip these tables.
        /// </summary>
        private void LimpaSessoes()
        {
            pessoaEndereco = null;
            pessoaEnderecoEletronico = null;
            pessoaTelefone = null;
            correlacao = null;
        }

        #endregion

        /// <summary>
        /// The audit history shown depends on the active tab.
        /// </summary>
        protected void btnHistorico_Click(object sender, EventArgs e)
        {
            ChamaPopupHistorico(ASPxPageControl1.ActiveTabPage.Index);
        }

        private void ChamaPopupHistorico(int activePageIndex)
        {
            // Tab indexes: 0 general information, 1 addresses, 2 telephones. Any other index is
            // treated as electronic addresses.
            if (activePageIndex == 0)
                ChamaPopupHistorico(DominioCA.DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_INFORMACOES_GERAIS, "Informações Gerais");
            else if (activePageIndex == 1)
                ChamaPopupHistorico(DominioCA.DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_ENDERECO, "Endereços");
            else if (activePageIndex == 2)
                ChamaPopupHistorico(DominioCA.DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_TELEFONE, "Telefones");
            else
                ChamaPopupHistorico(DominioCA.DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_ENDERECO_ELETRONICO, "Emails/Home-Page");
        }

        /// <summary>
        /// Builds the parameters for the audit consultation page of the access-control module and
        /// opens it in the shared popup. Func is the enum's numeric code.
        /// </summary>
        private void ChamaPopupHistorico(DominioCA.DomFuncionalidadeModuloCF funcionalidade, String tituloPopup)
        {
            System.Collections.Hashtable HT = new System.Collections.Hashtable();
            HT.Add("Sigla", SiglaModulo);
            HT.Add("Func", funcionalidade.GetHashCode().ToString());
            // General-information history is keyed by both idLocal and idPessoa. The child tabs
            // are keyed only by idPessoa.
            if (funcionalidade == DominioCA.DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_INFORMACOES_GERAIS)
            {
                HT.Add("Id1", idLocal.ToString());
                HT.Add("Id2", idPessoa.ToString());
            }
            else
                HT.Add("Id1", idPessoa.ToString());
            HT.Add("Titulo", tituloPopup);
            // Passes "n" for GeraPostBackVolta to the audit page.
            HT.Add("GeraPostBackVolta", "n");

            PopUpModalDX.CriarPopupModal(popUp, 450, 770, true, true, PopupVerticalAlign.WindowCenter, "Histórico", Utilitarios.RedirecionarOutroModulo("/ControleAcesso/WebForms/Auditoria/ConsAuditoria.aspx", AcoesPagina.Pesquisar, HT));
        }
        
    }
}
