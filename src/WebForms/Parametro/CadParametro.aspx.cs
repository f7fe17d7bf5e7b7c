/*
 * Edits the logged company's system parameters, which are stored as name/value rows. On first
 * load, the rows for module "VT" and group "VTMANAGER" are read into a table held in session, and
 * each value is copied into its form control by matching the row's name. On save, each name of
 * ListaParametros is looked up in that table. A missing name with a non-empty control value
 * becomes a new row, and an existing row whose text differs is updated. Pending changes are
 * written in one OleDb transaction after audit parameters are set, and the page leaves for the
 * consultation page only when that write succeeds.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Library.MasterPages;
using Utils.Classes;
using ControleAcesso.Classes;
using ControleAcesso.Classes.Auditoria;
using Configuracoes.Classes.Parametro;
using Configuracoes.Classes;
using System.Configuration;
using System.Data.OleDb;
using DevExpress.Web;
using Configuracoes.Classes.Pais;

namespace Configuracoes.WebForms.Parametro
{
    public partial class CadParametro : CadastroBase
    {
        /// <summary>
        /// Both closing paths send the user here with the Alterar action. btnFechar keeps the
        /// current Id when there is one.
        /// </summary>
        public const string PaginaConsulta = "/Default.aspx";

        #region Constants
        /// <summary>
        /// Group and module used to filter the rows read in PreparaAlteracao, and stamped on every
        /// row Salvar creates.
        /// </summary>
        public const string ParNomeGrupo = "VTMANAGER";
        public const string SiglaModuloPadrao = "VT";
        #endregion

        #region Strings usados para numerar os sequenciais para a classe Parametro
        // Bradesco
        public const string ParREMESSASEQUENCIA = "REMESSASEQUENCIA";
        // Sicoob
        public const string ParREMESSASEQUENCIASICOOB = "REMESSASEQUENCIASICOOB";
        // Itaú
        public const string ParREMESSASEQUENCIAITAU = "REMESSASEQUENCIAITAU";
        // Outros parametros
        public const string ParPaisPadrao = "PAISPADRAO";
        public const string ParUfPadrao = "UFPADRAO";
        public const string ParEMAILREMETENTE = "EMAILREMETENTE";
        public const string ParEMAILNOMEREMETENTE = "EMAILNOMEREMETENTE";
        public const string ParEMAILCOPIA = "EMAILCOPIA";
        public const string ParEMAILSMTP = "EMAILSMTP";
        public const string ParEMAILUSUARIOAUT = "EMAILUSUARIOAUT";
        public const string ParEMAILSENHAAUT = "EMAILSENHAAUT";
        public const string ParEMAILFONECONTATO = "EMAILFONECONTATO";
        public const string ParLISTACODPDVTERMINAL = "LISTACODPDVTERMINAL";
        public const string ParLISTACODPDVPARCEIRO = "LISTACODPDVPARCEIRO";
        public const string ParLISTACODPDVMTU = "LISTACODPDVMTU";
        public const string ParLISTACODPDVMTUMOVEL = "LISTACODPDVMTUMOVEL";
        public const string ParLISTACODPDVMTUFACIL = "LISTACODPDVMTUFACIL";
        public const string ParLISTACODPDVREDEVENDA = "LISTACODPDVREDEVENDA";
        public const string ParRELDISPFINDATAMINEMISSAO = "RELDISPFINDATAMINEMISSAO";
        public const string ParRELDISPFINSALDOINIPDVPARC = "RELDISPFINSALDOINIPDVPARC";
        public const string ParPEDIDOVTIDLAYOUTCARTAO = "PEDIDOVTIDLAYOUTCARTAO";
        public const string ParPEDIDOVTEMAILREMETENTE = "PEDIDOVTEMAILREMETENTE";
        public const string ParPEDIDOVTEMAILNOMEREMETENTE = "PEDIDOVTEMAILNOMEREMETENTE";
        public const string ParPEDIDOVTEMAILCOPIA = "PEDIDOVTEMAILCOPIA";
        public const string ParPEDIDOVTEMAILSMTP = "PEDIDOVTEMAILSMTP";
        public const string ParPEDIDOVTEMAILUSUARIOAUT = "PEDIDOVTEMAILUSUARIOAUT";
        public const string ParPEDIDOVTEMAILSENHAAUT = "PEDIDOVTEMAILSENHAAUT";
        public const string ParPEDIDOVTEMAILFONECONTATO = "PEDIDOVTEMAILFONECONTATO";
        public const string ParRELVENDAPDVLISTACODLOCDESC = "RELVENDAPDVLISTACODLOCDESC";
        public const string ParRELVENDAPDVPERCPROJECAOCRESC = "RELVENDAPDVPERCPROJECAOCRESC";
        public const string ParLISTACODLOCITGLAYOUT1DESC = "LISTACODLOCITGLAYOUT1DESC";
        public const string ParSEQREMESSACNAB400ITG = "SEQREMESSACNAB400ITG";
        public const string ParDATAHORAREMESSACNAB400ITG = "DATAHORAREMESSACNAB400ITG";
        public const string ParCODBANCOREMESSACNAB400ITG = "CODBANCOREMESSACNAB400ITG";

        public const int TotalParametros = 33;
        #endregion

        #region Enums usados para identificar parametros
        /// <summary>
        /// Salvar walks these names with Enum.GetNames and compares each one against the string
        /// constants above. A member's name must therefore match its constant's text exactly, or
        /// that parameter is never read from or written to a control.
        /// </summary>
        public enum ListaParametros
        {
            REMESSASEQUENCIA, REMESSASEQUENCIASICOOB, REMESSASEQUENCIAITAU,
            PAISPADRAO, UFPADRAO,
            EMAILREMETENTE, EMAILNOMEREMETENTE, EMAILCOPIA, EMAILSMTP, EMAILUSUARIOAUT, EMAILSENHAAUT, EMAILFONECONTATO,
            LISTACODPDVTERMINAL, LISTACODPDVPARCEIRO, LISTACODPDVMTU, LISTACODPDVMTUMOVEL, LISTACODPDVMTUFACIL, LISTACODPDVREDEVENDA, RELDISPFINDATAMINEMISSAO, RELDISPFINSALDOINIPDVPARC,
            PEDIDOVTIDLAYOUTCARTAO, PEDIDOVTEMAILREMETENTE, PEDIDOVTEMAILNOMEREMETENTE, PEDIDOVTEMAILCOPIA, PEDIDOVTEMAILSMTP, PEDIDOVTEMAILUSUARIOAUT, PEDIDOVTEMAILSENHAAUT, PEDIDOVTEMAILFONECONTATO,
            RELVENDAPDVLISTACODLOCDESC, RELVENDAPDVPERCPROJECAOCRESC, LISTACODLOCITGLAYOUT1DESC,
            SEQREMESSACNAB400ITG, DATAHORAREMESSACNAB400ITG, CODBANCOREMESSACNAB400ITG
        };
        #endregion

        #region Controlador de estado da interface com o usuario

        /// <summary>
        /// The loaded table lives in session under "Parametros", so it survives the postbacks
        /// between loading the page and saving. Salvar then compares against it and sends only its
        /// pending changes.
        /// </summary>
        public DsPARAMETRO.PARAMETRODataTable Parametros
        {
            get { return Utilitarios.GetSession<DsPARAMETRO.PARAMETRODataTable>(Page, "Parametros", false); }
            set { Utilitarios.AddSession<DsPARAMETRO.PARAMETRODataTable>(Page, "Parametros", value); }
        }

        /// <summary>
        /// Holds the stored SMTP password on the server. AtribuiValorObjeto never writes it into
        /// its text box, and ObtemValorObjeto falls back to it when the box is left empty.
        /// </summary>
        private string EmailsenhaAut
        {
            get { return Utilitarios.GetSession<string>(Page, "EmailsenhaAut", false); }
            set { Utilitarios.AddSession(Page, "EmailsenhaAut", value); }
        }

        /// <summary>
        /// Same role as EmailsenhaAut, for the PEDIDOVT password.
        /// </summary>
        private string PedidoVTEmailsenhaAut
        {
            get { return Utilitarios.GetSession<string>(Page, "PedidoVTEmailsenhaAut", false); }
            set { Utilitarios.AddSession(Page, "PedidoVTEmailsenhaAut", value); }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Cadastro)Master).Titulo = "Parâmetros do Sistema";

            // Setup runs only on the first request. On postbacks, the controls and the session
            // table keep what the user and the first load left there.
            if (!IsPostBack)
            {
                // Drops any table left in the session by an earlier visit before it is reloaded.
                Parametros = null;

                if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                {
                    PreparaInclusao();
                }
                else
                    PreparaAlteracao();

                // define a aba a ser mostrada
                PaginasConfig.ActiveTabIndex = 0;
                ScriptManager.GetCurrent(Page).SetFocus(ddlPais);

            }
        }

        protected void btnSalvarFechar_Click(object sender, EventArgs e)
        {
            Salvar(true);
        }

        protected void btnFechar_Click(object sender, EventArgs e)
        {

            // Redirects with the Id from the query string when one is present, otherwise without
            // an Id.
            if (Request.QueryString["Id"] != null)
                Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Alterar, "Id", Request.QueryString["Id"]));
            else
                Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Alterar, null));
        }

        #region Metodos de acesso as propriedades dos objetos
        /// <summary>
        /// Returns the current control value for a parameter name, ignoring case and surrounding
        /// spaces. For example, " emailsmtp" matches EMAILSMTP. A null name would throw on ToUpper.
        /// In Salvar, names come from the enum, so they are never null there.
        /// </summary>
        private string ObtemValorObjeto(string DomPar)
        {
            if (DomPar.ToUpper().Trim() == ParPaisPadrao)
            {
                return ddlPais.SelectedValue;
            }
            else if (DomPar.ToUpper().Trim() == ParUfPadrao)
            {
                return ddlUF.SelectedValue;
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIA)
            {
                return txtRemessaSequenciaBradesco.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIASICOOB)
            {
                return txtRemessaSequenciaSicoob.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIAITAU)
            {
                return txtRemessaSequenciaItau.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILREMETENTE)
            {
                return txtEmailRemetente.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILNOMEREMETENTE)
            {
                return txtEmailNomeRemetente.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILCOPIA)
            {
                return txtEmailCopia.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILSMTP)
            {
                return txtEmailSMTP.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILUSUARIOAUT)
            {
                return txtEmailUsuarioAut.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILSENHAAUT)
            {
                // An empty box means "keep the stored password": the session copy loaded by
                // PreparaAlteracao is returned instead. Only when neither the box nor the session
                // copy has a value is an empty string returned, and Salvar then creates no new row
                // for it.
                if (txtEmailSenhaAut.Text != string.Empty)
                    return txtEmailSenhaAut.Text;
                else if (EmailsenhaAut != null)
                    return EmailsenhaAut;
                else
                    return string.Empty;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILFONECONTATO)
            {
                return txtEmailFoneContato.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVTERMINAL)
            {
                return txtListaCodPDVTerminal.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTU)
            {
                return txtListaCodPDVMTU.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTUMOVEL)
            {
                return txtListaCodPDVMTUMovel.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTUFACIL)
            {
                return txtListaCodPDVMTUFacil.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVREDEVENDA)
            {
                return txtListaCodPDVRedeVenda.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParRELDISPFINDATAMINEMISSAO)
            {
                return txtRelDispFinancDataMinEmissao.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParRELDISPFINSALDOINIPDVPARC)
            {
                return txtRelDispFinancSaldoIniPDVParceiro.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTIDLAYOUTCARTAO)
            {
                return txtPedidoVTIDCartao.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILREMETENTE)
            {
                return txtPedidoVTEmailRemetente.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILNOMEREMETENTE)
            {
                return txtPedidoVTNomeRemetente.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILCOPIA)
            {
                return txtPedidoVTEmailCopia.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILSMTP)
            {
                return txtPedidoVTEmailSMTP.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILUSUARIOAUT)
            {
                return txtPedidoVTEmailUsuarioAut.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILSENHAAUT)
            {
                // Same fallback as the SMTP password, using PedidoVTEmailsenhaAut.
                if (txtPedidoVTSenhaAut.Text != string.Empty)
                    return txtPedidoVTSenhaAut.Text;
                else if (PedidoVTEmailsenhaAut != null)
                    return PedidoVTEmailsenhaAut;
                else
                    return string.Empty;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILFONECONTATO)
            {
                return txtPedidoVTEmailFoneContato.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParRELVENDAPDVLISTACODLOCDESC)
            {
                return txtRelVendaPDVCodLocDesc.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParRELVENDAPDVPERCPROJECAOCRESC)
            {
                return txtRelVendaPDVPercProjecaoCrescimento.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODLOCITGLAYOUT1DESC)
            {
                return txtListaCodLocItgLayout1.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParSEQREMESSACNAB400ITG)
            {
                return txtSeqRemessaCNAB400ITG.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParDATAHORAREMESSACNAB400ITG)
            {
                return txtDataHoraUltRemessaCNAB400ITG.Text;
            }
            else if (DomPar.ToUpper().Trim() == ParCODBANCOREMESSACNAB400ITG)
            {
                return txtCodBancoRemessaCNAB400ITG.Text;
            }
            else
            {
                // Null tells Salvar there is no control for this name: no row is created, and a
                // stored row is kept as it is.
                return null;
            }
        }

        /// <summary>
        /// Copies a stored value into its control by name. A null value, or a name with no branch
        /// here, changes nothing.
        /// </summary>
        private void AtribuiValorObjeto(string DomPar, string valor)
        {
            if (DomPar.ToUpper().Trim() == ParPaisPadrao && valor != null)
            {
                // FindByValue guards the assignment. Setting SelectedValue to a value missing from
                // the list throws, so an unknown stored country just leaves the current selection
                // in place.
                ListItem li = ddlPais.Items.FindByValue(valor);
                if (li != null)
                {
                    ddlPais.SelectedValue = li.Value;
                }
            }
            else if (DomPar.ToUpper().Trim() == ParUfPadrao && valor != null)
            {
                // Same guard for the UF list. The list must already be filled by CarregaUF for a
                // match to be found.
                ListItem li = ddlUF.Items.FindByValue(valor);
                if (li != null)
                {
                    ddlUF.SelectedValue = li.Value;
                }
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIA && valor != null)
            {
                txtRemessaSequenciaBradesco.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIASICOOB && valor != null)
            {
                txtRemessaSequenciaSicoob.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParREMESSASEQUENCIAITAU && valor != null)
            {
                txtRemessaSequenciaItau.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILREMETENTE && valor != null)
            {
                txtEmailRemetente.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILNOMEREMETENTE && valor != null)
            {
                txtEmailNomeRemetente.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILCOPIA && valor != null)
            {
                txtEmailCopia.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILSMTP && valor != null)
            {
                txtEmailSMTP.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILUSUARIOAUT && valor != null)
            {
                txtEmailUsuarioAut.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILSENHAAUT && valor != null)
            {
                // The password goes to session instead of the text box, so the page never shows
                // it.
                EmailsenhaAut = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParEMAILFONECONTATO && valor != null)
            {
                txtEmailFoneContato.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVTERMINAL && valor != null)
            {
                txtListaCodPDVTerminal.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTU && valor != null)
            {
                txtListaCodPDVMTU.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTUMOVEL && valor != null)
            {
                txtListaCodPDVMTUMovel.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVMTUFACIL && valor != null)
            {
                txtListaCodPDVMTUFacil.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODPDVREDEVENDA && valor != null)
            {
                txtListaCodPDVRedeVenda.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParRELDISPFINDATAMINEMISSAO && valor != null)
            {
                txtRelDispFinancDataMinEmissao.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParRELDISPFINSALDOINIPDVPARC && valor != null)
            {
                txtRelDispFinancSaldoIniPDVParceiro.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTIDLAYOUTCARTAO && valor != null)
            {
                txtPedidoVTIDCartao.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILREMETENTE && valor != null)
            {
                txtPedidoVTEmailRemetente.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILNOMEREMETENTE && valor != null)
            {
                txtPedidoVTNomeRemetente.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILCOPIA && valor != null)
            {
                txtPedidoVTEmailCopia.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILSMTP && valor != null)
            {
                txtPedidoVTEmailSMTP.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILUSUARIOAUT && valor != null)
            {
                txtPedidoVTEmailUsuarioAut.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILSENHAAUT && valor != null)
            {
                PedidoVTEmailsenhaAut = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParPEDIDOVTEMAILFONECONTATO && valor != null)
            {
                txtPedidoVTEmailFoneContato.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParRELVENDAPDVLISTACODLOCDESC && valor != null)
            {
                txtRelVendaPDVCodLocDesc.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParRELVENDAPDVPERCPROJECAOCRESC && valor != null)
            {
                txtRelVendaPDVPercProjecaoCrescimento.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParLISTACODLOCITGLAYOUT1DESC && valor != null)
            {
                txtListaCodLocItgLayout1.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParSEQREMESSACNAB400ITG && valor != null)
            {
                txtSeqRemessaCNAB400ITG.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParDATAHORAREMESSACNAB400ITG && valor != null)
            {
                txtDataHoraUltRemessaCNAB400ITG.Text = valor;
            }
            else if (DomPar.ToUpper().Trim() == ParCODBANCOREMESSACNAB400ITG && valor != null)
            {
                txtCodBancoRemessaCNAB400ITG.Text = valor;
            }
        }
        #endregion

        /// <summary>
        /// prepara a interface de usuario para alteracao. Carregando os dados do banco de dados e atribuindo os valores aos objetos
        /// </summary>
        private void PreparaAlteracao()
        {
            // Errors while loading are shown as an alert on the page rather than thrown.
            try
            {
                // The lists are filled before the values are assigned, because AtribuiValorObjeto
                // can only select items that already exist.
                CarregaPais(null);
                CarregaUF();

                // Obtem os dados para edicao
                PARAMETRO par = new PARAMETRO();
                // The result is kept in session, and Salvar later uses it as the baseline it
                // compares against.
                Parametros = par.GetParametro(IdEmpresaLogada.ToString(), SiglaModuloPadrao, null, ParNomeGrupo, null, null);

                // Atribui os dados lidos do banco para o objeto de tela
                for (int i = 0; i <= Parametros.Rows.Count - 1; i++)
                {
                    // A database NULL comes back as DBNull.Value, not null, so it passes this
                    // check. DBNull.ToString() yields "", so the control is set to empty.
                    if (Parametros[i]["VALORPARAMETRO"] != null)
                    {
                        AtribuiValorObjeto(Parametros[i].NOMEPARAMETRO, Parametros[i]["VALORPARAMETRO"].ToString());
                    }
                }

                // Moves focus to the UF list once the values are loaded.
                ScriptManager.GetCurrent(Page).SetFocus(ddlUF.ClientID);

            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(ddlPais, Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Preparara para inclusao
        /// </summary>
        private void PreparaInclusao()
        {
            // Unlike alteration, the country list is loaded with "1" as its situation argument,
            // and no stored values are read.
            CarregaUF();
            CarregaPais("1");

            // Executa procedimento de limpeza preenchimento dos campos
            Utilitarios.PreparaInclusao(Page);
        }

        /// <summary>
        /// Expects Parametros to hold the table that PreparaAlteracao stored in session. The fechar
        /// argument is not read below; a successful save always redirects.
        /// </summary>
        private void Salvar(bool fechar)
        {

            // An empty string means every required field is filled. Otherwise the message is shown
            // and nothing is changed or saved.
            string retorno = Utilitarios.ValidaPreenchimento(Page);
            if (retorno != string.Empty)
            {
                Utilitarios.Alerta(ddlPais, retorno);
            }
            else
            {
                // Gives new rows negative placeholder IDs. The counter grows for every missing
                // name, even one left empty. For example, if the first two names are missing and
                // only the second has a value, its row gets -99.
                int IdNovoParametro = -100;
                System.Data.DataRow[] drs;
                // The names are processed in enum order, which fixes the order of the placeholder
                // IDs.
                foreach (string nomeparametro in Enum.GetNames(typeof(ListaParametros)))
                {
                    // Verifica se na lista de parametros o nome do parametro ja existe. Caso ainda nao exista cria
                    drs = Parametros.Select("NOMEPARAMETRO = '" + nomeparametro + "'");
                    // No stored row exists for this name, so a row is added only when the control
                    // has a non-empty value.
                    if (drs.Length == 0)
                    {
                        if (ObtemValorObjeto(nomeparametro) != null && ObtemValorObjeto(nomeparametro) != string.Empty)
                        {
                            DsPARAMETRO.PARAMETRORow r = Parametros.NewPARAMETRORow();
                            r["IDEMPRESA"] = IdEmpresaLogada.ToString();
                            r["SIGLA"] = SiglaModuloPadrao;
                            r["IDPARAMETRO"] = IdNovoParametro;
                            r["GRUPOPARAMETRO"] = ParNomeGrupo;
                            r["NOMEPARAMETRO"] = nomeparametro;
                            r["VALORPARAMETRO"] = ObtemValorObjeto(nomeparametro);
                            // New rows are stamped with the current year.
                            r["ANO"] = DateTime.Now.Year;
                            Parametros.AddPARAMETRORow(r);
                        }
                        IdNovoParametro += 1;
                    }
                    else
                    {
                        // Compares as strings, so only a real text change marks the row for
                        // update. A DBNull value compares as "". A name with no control (null)
                        // keeps its stored row.
                        if (ObtemValorObjeto(nomeparametro) != null && !drs[0]["VALORPARAMETRO"].ToString().Equals(ObtemValorObjeto(nomeparametro)))
                        {
                            // The new value is assigned first. LoadDataRow with acceptChanges
                            // false then loads the row's values without accepting them, so the row
                            // stays pending and shows up in GetChanges. BeginLoadData and
                            // EndLoadData pause notifications, index upkeep and constraints around
                            // that load.
                            drs[0]["VALORPARAMETRO"] = ObtemValorObjeto(nomeparametro);
                            Parametros.BeginLoadData();
                            Parametros.LoadDataRow(drs[0].ItemArray, false);
                            Parametros.EndLoadData();
                        }
                    }
                }

                try
                {
                    // The connection string comes from the "ConnectionString" entry in
                    // configuration. The using block closes the connection on every path.
                    using (OleDbConnection conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
                    {
                        // tran starts as null so the catch can tell whether the failure happened
                        // before BeginTransaction, for example in Open or while setting audit
                        // parameters.
                        OleDbTransaction tran = null;
                        try
                        {
                            conn.Open();

                            int telaId = 3;

                            // Recebendo Parâmetros de Auditoria
                            AUDITORIA auditoria = new AUDITORIA();
                            // Audit data for the company, user, host and URL is registered on this
                            // same connection before the transaction starts.
                            auditoria.SetarParametrosAuditoria(IdEmpresaLogada.ToString(), IdUsuarioLogado.ToString(), SiglaModuloPadrao,
                                Page.Request.UserHostName, Page.Request.Url.ToString(), "s", conn, telaId);

                            // Cria um objeto Transaction
                            tran = conn.BeginTransaction();

                            // GetChanges returns null when no row was added or modified. In that
                            // case the empty transaction is committed and the page still
                            // redirects.
                            if (Parametros.GetChanges() != null)
                            {
                                // Atualiza os dados na tabela Parametro
                                Utilitarios.Gravar(Parametros.GetChanges(), conn, tran);
                            }

                            // Finaliza a transacao
                            tran.Commit();
                        }
                        catch
                        {
                            // Rolls back only a transaction that was actually started. The rethrow
                            // sends the error to the outer catch.
                            if (tran != null)
                                tran.Rollback();
                            throw;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // After a failure the page stays open and the alert shows the error. Nothing
                    // in this method accepts the table's changes, so they remain pending for
                    // another attempt.
                    Utilitarios.Alerta(ddlPais, Utilitarios.MensagemErro(ex));
                    return;
                }

                ((Cadastro)Master).Salvo = null;
                // Fecha tela
                Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Alterar, null));
            }
        }

        /// <summary>
        /// Clearing the list first keeps repeated loads from duplicating items. The situation
        /// argument is passed straight to GetListaPaises.
        /// </summary>
        private void CarregaPais(string situacao)
        {
            PAIS pais = new PAIS();
            ddlPais.Items.Clear();
            ddlPais.Items.AddRange(pais.GetListaPaises(null, null, situacao));
        }

        private void CarregaUF()
        {
            // The UF list is rebuilt from the DomUF domain each time this is called.
            ddlUF.Items.Clear();
            ddlUF.Items.AddRange(Dominio.GetDominio(Dominio.Dominios.DomUF));
        }
    }
}
