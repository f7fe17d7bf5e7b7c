/*
 * Looks up a pre-registration by its protocol number, shows it for checking and editing, then
 * saves it and activates it in a second Oracle database. Exibir loads the record into the
 * dadosPreCadastro table kept in view state, and fills the form only when the record's status is
 * 0. Confirmar validates the form and copies the values back into row 0 of that same table. It
 * writes that row under one transaction and calls AtivarPreCadastro under a second one, and
 * commits the first only after the second returns a numeric code. Exibir must therefore run before
 * Confirmar, and LimpaForm resets the page for the next protocol.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.OracleClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes.PreCadastro;
using Utils.Classes;

namespace Configuracoes.WebForms.Cartao
{
    public class ConfirmPreCadastro : CadastroBase
    {
        protected System.Web.UI.WebControls.Label lblCodigoProtocolo;
        protected Utils.Controls.TextBoxUtils txtProtocolo;
        protected DevExpress.Web.ASPxButton btnExibir;
        protected System.Web.UI.WebControls.Panel pnlPreCadastro;
        protected System.Web.UI.WebControls.Label lblNome;
        protected Utils.Controls.TextBoxUtils txtNome;
        protected System.Web.UI.WebControls.Label lblSexo;
        protected Utils.Controls.RadioButtonListUtils rbSexo;
        protected System.Web.UI.WebControls.Label lblDataNasc;
        protected Utils.Controls.TextBoxUtils txtDataNasc;
        protected System.Web.UI.WebControls.Label Label18;
        protected Utils.Controls.TextBoxUtils txtRGNumero;
        protected System.Web.UI.WebControls.Label Label20;
        protected Utils.Controls.DropDownListUtils ddlRGOrgao;
        protected System.Web.UI.WebControls.Label Label19;
        protected Utils.Controls.TextBoxUtils txtRGUF;
        protected System.Web.UI.WebControls.Label Label5;
        protected Utils.Controls.TextBoxUtils txtCPF;
        protected System.Web.UI.WebControls.Label lblNomeMae;
        protected Utils.Controls.TextBoxUtils txtNomeMae;
        protected System.Web.UI.WebControls.Label Label10;
        protected Utils.Controls.TextBoxUtils txtNomePai;
        protected System.Web.UI.WebControls.Label lblMunicipio;
        protected Utils.Controls.DropDownListUtils ddlMunicipio;
        protected System.Web.UI.WebControls.Label lblLogradouro;
        protected Utils.Controls.TextBoxUtils txtLogradouro;
        protected System.Web.UI.WebControls.Label lblNumero;
        protected Utils.Controls.TextBoxUtils txtNumero;
        protected System.Web.UI.WebControls.Label lblBairro;
        protected Utils.Controls.TextBoxUtils txtBairro;
        protected System.Web.UI.WebControls.Label lblComplemento;
        protected Utils.Controls.TextBoxUtils txtComplemento;
        protected System.Web.UI.WebControls.Label lblCEP;
        protected Utils.Controls.TextBoxUtils txtCEP;
        protected System.Web.UI.WebControls.Label lblFone1;
        protected Utils.Controls.TextBoxUtils txtFone1;
        protected System.Web.UI.WebControls.Label lblFone2;
        protected Utils.Controls.TextBoxUtils txtFone2;
        protected System.Web.UI.WebControls.Label Label22;
        protected Utils.Controls.TextBoxUtils txtEmail;
        protected System.Web.UI.WebControls.Label Label1;
        protected Utils.Controls.TextBoxUtils txtLocalRet;
        protected System.Web.UI.WebControls.Label Label2;
        protected Utils.Controls.TextBoxUtils txtCodCartao;
        protected System.Web.UI.WebControls.Label lblNome0;
        protected Utils.Controls.RadioButtonListUtils rbVia;
        protected System.Web.UI.WebControls.Label lblCodUsuario;
        protected Utils.Controls.TextBoxUtils txtCodUsuario;
        protected DevExpress.Web.ASPxButton btnConfirmar;
        protected DevExpress.Web.ASPxButton btnCancelar;

        /// <summary>
        /// The table is stored in ViewState so the record read by Exibir is still there on the
        /// later postback that runs Confirmar. The "as" cast returns null when the stored object is
        /// not this table type.
        /// </summary>
        private DsPRECADASTRO.PRECADASTRODataTable dadosPreCadastro
        {
            get { return Utils.Classes.Utilitarios.GetViewState(ViewState, "dadosPreCadastro", false, null) as DsPRECADASTRO.PRECADASTRODataTable; }
            set { Utils.Classes.Utilitarios.AddViewState(ViewState, "dadosPreCadastro", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ((global::Configuracoes.Library.MasterPages.Cadastro)Master).Titulo = "Confirmação de 1 Via, 2 Via e Vínculo do Site";

                Utilitarios.AddEnterActionTextBox(txtProtocolo, btnExibir);

                if (!IsPostBack)
                {
                    // Runs only on the first request. It loads municipalities for country 1 and
                    // the state named by the "UFPadrao" app setting. If that setting is missing,
                    // ToString throws and the catch below shows the error as an alert.
                    CarregaMunicipio(1, ConfigurationManager.AppSettings["UFPadrao"].ToString());

                    ScriptManager.GetCurrent(Page).SetFocus(txtProtocolo); 
                }
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(btnExibir, Utilitarios.MensagemErro(ex));
            }
        }


        protected void btnExibir_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(txtProtocolo.Text))
            {
                try
                {
                    // Input that is not a number, such as "12a", makes Convert.ToDecimal throw,
                    // and the outer catch shows the "number" message. The inner try keeps errors
                    // raised inside Exibir from being reported as a bad number.
                    decimal idPreCadastro = Convert.ToDecimal(txtProtocolo.Text);
                    try
                    {
                        Exibir(idPreCadastro);
                    }
                    catch (Exception ex)
                    {
                        Utilitarios.Alerta(btnExibir, Utilitarios.MensagemErro(ex));
                    }
                }
                catch
                {
                    Utilitarios.Alerta(btnExibir, "Preencha o campo Código do Protocolo com um Número!");
                }
            }
            else
            {
                Utilitarios.Alerta(btnExibir, "Preencha o campo Código do Protocolo !");
            }
        }

        protected void btnConfirmar_Click(object sender, EventArgs e)
        {
            Confirmar();
        }

        protected void btnCancelar_Click(object sender, EventArgs e)
        {
            LimpaForm();
         }

        /// <summary>
        /// Replaces the municipality list rather than appending to it. Any failure is rethrown as a
        /// plain Exception carrying only the message, which Page_Load then shows as an alert.
        /// </summary>
        private void CarregaMunicipio(decimal IdPais, String UF)
        {
            try
            {
                Configuracoes.Classes.Municipio.MUNICIPIO municipio = new Configuracoes.Classes.Municipio.MUNICIPIO();
                ListItem[] dados = municipio.GetListaMunicipio(null, null, IdPais.ToString(), UF, "1", null);
                this.ddlMunicipio.Items.Clear();
                this.ddlMunicipio.Items.AddRange(dados);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Compares the input with each UF domain item's Text using an exact, case-sensitive match.
        /// The caller upper-cases the value before calling.
        /// </summary>
        private bool ValidarUF(String uf)
        {
            ListItem[] listUF = Configuracoes.Classes.Dominio.GetDominio(Configuracoes.Classes.Dominio.Dominios.DomUF);

            foreach (ListItem item in listUF)
            {
                if (item.Text == uf)
                {
                    return true;
                }
            }
            return false;
        }

        private void Exibir(decimal idPreCadastro)
        {
            try
            {
                PRECADASTRO preCadastro = new PRECADASTRO();

                // Overwrites any table kept from an earlier search. The new table is stored
                // whatever the status, but Confirmar can only be reached through the status-0
                // path, which enables its button.
                dadosPreCadastro = preCadastro.getPreCadastro(idPreCadastro.ToString());

                if (dadosPreCadastro != null && dadosPreCadastro.Rows.Count > 0)
                {
                    // Status 0 fills the form, 1 and 2 show an alert, and any other status value
                    // shows nothing at all.
                    if (dadosPreCadastro[0].STATUS == 0)
                    {
                        // A record with no ISS_ID is treated as option "1"; one with an ISS_ID is
                        // treated as option "2".
                        rbVia.SelectedValue = (dadosPreCadastro[0].IsISS_IDNull()) ? "1" : "2"; 
                        // Card code format: ISS_ID 3, CD_ID 4 and CRD_SNR 1234 give
                        // "3.04.00001234". CD_ID is padded to 2 digits and CRD_SNR to 8.
                        txtCodCartao.Text = (dadosPreCadastro[0].IsISS_IDNull()) ? "" : dadosPreCadastro[0].ISS_ID.ToString() + "." + dadosPreCadastro[0].CD_ID.ToString().PadLeft(2, '0') + "." + dadosPreCadastro[0].CRD_SNR.ToString().PadLeft(8, '0');
                        txtCodUsuario.Text = (dadosPreCadastro[0].IsUSR_IDNull()) ? "" : dadosPreCadastro[0].USR_ID.ToString();
                        txtNome.Text = dadosPreCadastro[0].NOME.ToUpper();
                        rbSexo.SelectedValue = dadosPreCadastro[0].SEXO;
                        txtDataNasc.Text = (dadosPreCadastro[0].DATANASCIMENTO).ToString("dd/MM/yyyy");
                        txtNomeMae.Text = dadosPreCadastro[0].NOMEMAE.ToUpper();
                        // The stored municipality id must match an item loaded by
                        // CarregaMunicipio, which loads only the default state's municipalities.
                        ddlMunicipio.SelectedValue = dadosPreCadastro[0].IDMUNICIPIO.ToString().ToUpper();
                        txtLogradouro.Text = dadosPreCadastro[0].LOGRADOURO.ToUpper();
                        txtNumero.Text = dadosPreCadastro[0].NUMERO.ToUpper();
                        txtBairro.Text = dadosPreCadastro[0].BAIRRO.ToUpper();
                        txtCEP.Text = dadosPreCadastro[0].CEP.ToUpper();
                        txtFone1.Text = dadosPreCadastro[0].FONE1;
                        txtLocalRet.Text = (dadosPreCadastro[0].IsLOCALRETNull()) ? "" : dadosPreCadastro[0].LOCALRET.ToUpper(); 
                        // Optional columns are written only when they hold a value. Blanking
                        // leftover text is the job of LimpaForm, which runs on Cancel and after a
                        // successful confirmation.
                        if (!dadosPreCadastro[0].IsRGNUMERONull()) txtRGNumero.Text = dadosPreCadastro[0].RGNUMERO;
                        if (!dadosPreCadastro[0].IsRGORGAONull()) ddlRGOrgao.SelectedValue = dadosPreCadastro[0].RGORGAO.ToString();
                        if (!dadosPreCadastro[0].IsRGUFNull()) txtRGUF.Text = dadosPreCadastro[0].RGUF;
                        if (!dadosPreCadastro[0].IsCPFNull()) txtCPF.Text = Utilitarios.FormataCPF(dadosPreCadastro[0].CPF);
                        if (!dadosPreCadastro[0].IsNOMEPAINull()) txtNomePai.Text = dadosPreCadastro[0].NOMEPAI;        
                        if (!dadosPreCadastro[0].IsFONE2Null()) txtFone2.Text = dadosPreCadastro[0].FONE2;
                        if (!dadosPreCadastro[0].IsEMAILNull()) txtEmail.Text = dadosPreCadastro[0].EMAIL;
                        if (!dadosPreCadastro[0].IsCOMPLEMENTONull()) txtComplemento.Text = dadosPreCadastro[0].COMPLEMENTO.ToUpper();                        
                        // Locking the protocol box and the search button keeps the record on
                        // screen the same as the one in view state until Cancel or Confirm.
                        pnlPreCadastro.Visible = true;
                        btnCancelar.Enabled = true;
                        btnConfirmar.Enabled = true;
                        txtProtocolo.Enabled = false;
                        btnExibir.Enabled = false;
                    }
                    else if (dadosPreCadastro[0].STATUS == 1)
                    {
                        Utilitarios.Alerta(btnExibir, "O pré-cadastro encontrado com esse código já foi ativado !");
                        txtProtocolo.Focus();
                    }
                    else if (dadosPreCadastro[0].STATUS == 2)
                    {
                        Utilitarios.Alerta(btnExibir, "O pré-cadastro encontrado com esse código foi cancelado. Existe um pré-cadastro mais recente !");
                        txtProtocolo.Focus();
                    }
                }
                else
                {
                    Utilitarios.Alerta(btnExibir, "Nenhum pré-cadastro encontrado!");
                    txtProtocolo.Focus();
                }
            }
            catch (Exception ex)
            {
                // Wraps the failure as a plain Exception with the same message. btnExibir_Click
                // then shows it as an alert.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Marks which fields must be filled. Confirmar calls this just before ValidaPreenchimento
        /// reads the page.
        /// </summary>
        private void ControlaCamposObrigatorios()
        {
            ddlMunicipio.Required = true;
            txtNome.Required = true;
            rbSexo.Required = true;
            txtDataNasc.Required = true;
            txtNomeMae.Required = true;
            ddlMunicipio.Required = true;
            txtLogradouro.Required = true;
            txtNumero.Required = true;
            txtBairro.Required = true;
            txtCEP.Required = true;
            txtFone1.Required = true;
            txtRGNumero.Required = true;
            ddlRGOrgao.Required = true;
            txtRGUF.Required = true;
            txtCPF.Required = true;
        }


        private void Confirmar()
        {
            try
            {
                // The date is parsed here only to reject bad input early. An empty date skips this
                // check and is caught as a required field, and the value is parsed again when the
                // row is filled.
                DateTime? dataNasc = null;

                if ((txtDataNasc.Text != string.Empty))
                {
                    try
                    {
                        dataNasc = Convert.ToDateTime(txtDataNasc.Text);
                    }
                    catch
                    {
                        Utilitarios.Alerta(btnCancelar, "A Data de Nascimento informada é inválida!");
                        return;
                    }
                }

                ControlaCamposObrigatorios();

                // Each check below appends its message after "\\n". In the C# string that is a
                // backslash followed by n, not a line break.
                String msgErro = Utilitarios.ValidaPreenchimento(Page);

                if ((txtCPF.Text != string.Empty) && !Validacoes.ValidarCPF(txtCPF.Text))
                {
                    // For example, with every field filled but the CPF and e-mail both invalid,
                    // msgErro becomes " - O C.P.F. ... !\\n - O E-Mail ... !".
                    msgErro = msgErro.Equals(string.Empty)
                                  ? " - O C.P.F. Informado é Inválido!"
                                  : msgErro + "\\n - O C.P.F. Informado é Inválido!";
                }

                if ((txtEmail.Text != string.Empty) && !Validacoes.ValidarEmail(txtEmail.Text))
                {
                    msgErro = msgErro.Equals(string.Empty)
                                  ? " - O E-Mail Informado é Inválido!"
                                  : msgErro + "\\n - O E-Mail Informado é Inválido!";
                }

                // Always runs, even when the RG UF box is empty. An empty box is marked required,
                // so it already produces a message from ValidaPreenchimento.
                if (!ValidarUF(txtRGUF.Text.ToUpper()))
                {
                    msgErro = msgErro.Equals(string.Empty)
                                  ? " - A UF do RG Informado é Inválido!"
                                  : msgErro + "\\n - A UF do RG Informado é Inválido!";
                }

                if (msgErro == String.Empty)
                {
                    String msg;

                    PRECADASTRO preCadastro = new PRECADASTRO();
                    // Edits row 0 of the view-state table in place. That is the row Exibir loaded,
                    // so it keeps the key and card columns the form does not show.
                    DsPRECADASTRO.PRECADASTRORow dados = dadosPreCadastro[0];


                    dados.NOME = Utilitarios.TextoJusto(txtNome.Text.ToUpper());
                    dados.DATANASCIMENTO = DateTime.Parse(txtDataNasc.Text);
                    dados.SEXO = rbSexo.SelectedValue;
                    dados.NOMEMAE = Utilitarios.TextoJusto(txtNomeMae.Text.ToUpper());
                    if (txtNomePai.Text != string.Empty) dados.NOMEPAI = Utilitarios.TextoJusto(txtNomePai.Text.ToUpper()); else dados.SetNOMEPAINull();
                    if (txtRGNumero.Text != string.Empty) dados.RGNUMERO = Utilitarios.TextoJusto(txtRGNumero.Text.ToUpper()); else dados.SetRGNUMERONull();
                    if (txtRGUF.Text != string.Empty) dados.RGUF = Utilitarios.TextoJusto(txtRGUF.Text.ToUpper()); else dados.SetRGUFNull();
                    // For a list control, Text is the selected value, so an empty selection stores
                    // a null issuing body.
                    if (ddlRGOrgao.Text != string.Empty) dados.RGORGAO = Convert.ToInt16(ddlRGOrgao.SelectedValue); else dados.SetRGORGAONull();
                    // The CPF is stored as digits only, so "123.456.789-09" becomes "12345678909".
                    if (txtCPF.Text != string.Empty) dados.CPF = txtCPF.Text.Replace(".", "").Replace("-", ""); else dados.SetCPFNull();
                    dados.IDMUNICIPIO = short.Parse(ddlMunicipio.SelectedValue);
                    dados.LOGRADOURO = Utilitarios.TextoJusto(txtLogradouro.Text.ToUpper());
                    dados.NUMERO = Utilitarios.TextoJusto(txtNumero.Text.ToUpper());
                    dados.BAIRRO = Utilitarios.TextoJusto(txtBairro.Text.ToUpper());
                    dados.CEP = txtCEP.Text;
                    if (txtComplemento.Text != string.Empty) dados.COMPLEMENTO = Utilitarios.TextoJusto(txtComplemento.Text.ToUpper()); else dados.SetCOMPLEMENTONull();
                    // Phones are stored without punctuation or spaces, so "(11) 1234-5678" becomes
                    // "1112345678".
                    dados.FONE1 = txtFone1.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "");
                    if (txtFone2.Text != string.Empty) dados.FONE2 = txtFone2.Text.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", ""); else dados.SetFONE2Null();
                    if (txtEmail.Text != string.Empty) dados.EMAIL = Utilitarios.TextoJusto(txtEmail.Text); else dados.SetEMAILNull();
                    dados.IDUSUARIOCADASTRO = IdUsuarioLogado;

                    // The local save uses the "ConnectionStringOracleProvider" connection. Its
                    // transaction stays open until the activation on the second connection has
                    // committed.
                    using (OracleConnection con = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
                    {
                        OracleTransaction trans = null;

                        try
                        {
                            con.Open();

                            trans = con.BeginTransaction();

                            preCadastro.Gravar(dados, AcoesPagina.LiberaCartao, con, trans);

                            using (OracleConnection conProdata = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringPRODATA"].ConnectionString))
                            {
                                OracleTransaction transProdata = null;

                                try
                                {
                                    conProdata.Open();

                                    transProdata = conProdata.BeginTransaction();

                                    Configuracoes.Classes.Municipio.MUNICIPIO municipio = new Configuracoes.Classes.Municipio.MUNICIPIO();

                                    // The municipality is read again so that its UF and name can
                                    // be sent to the activation. dataTable[0] expects the id to
                                    // exist.
                                    Configuracoes.Classes.Municipio.DsMUNICIPIO.MUNICIPIODataTable dataTable = municipio.GetMunicipio(dados.IDMUNICIPIO.ToString(), null, null, null, null, null);

                                    // The RG issuing body is sent as "SSP", "SJ" or "Outros",
                                    // found by comparing the stored code with each enum value's
                                    // GetHashCode, which for an enum is its underlying value. A
                                    // null CD_ID is sent as 4. The logged-in user's name is cut to
                                    // its first 20 characters.
                                    msg = PRECADASTRO.AtivarPreCadastro(
                                        dados.NOME,
                                        dados.DATANASCIMENTO,
                                        dados.SEXO,
                                        dados.NOMEMAE,
                                        (!dados.IsNOMEPAINull()) ? dados.NOMEPAI : null,
                                        (!dados.IsRGNUMERONull()) ? dados.RGNUMERO : null,
                                        (!dados.IsRGUFNull()) ? dados.RGUF : null,
                                        (dados.IsRGORGAONull() ? null : (dados.RGORGAO == Classes.Dominio.DomOrgaoEmissorRG.SSP.GetHashCode()) ? "SSP" : (dados.RGORGAO == Classes.Dominio.DomOrgaoEmissorRG.SJ.GetHashCode()) ? "SJ" : "Outros"),
                                        (!dados.IsCPFNull()) ? dados.CPF : null,
                                        dataTable[0].UF,
                                        dataTable[0].NOME,
                                        dados.LOGRADOURO,
                                        dados.NUMERO,
                                        dados.BAIRRO,
                                        dados.CEP,
                                        (!dados.IsCOMPLEMENTONull()) ? dados.COMPLEMENTO : null,
                                        dados.FONE1,
                                        (!dados.IsFONE2Null()) ? dados.FONE2 : null,
                                        (!dados.IsEMAILNull()) ? dados.EMAIL : null,
                                        (!dados.IsUSR_IDNull()) ? (decimal?)dados.USR_ID : null,
                                        (!dados.IsCD_IDNull()? dados.CD_ID : 4),
                                        (NomeUsuarioLogado.Length > 20 ? NomeUsuarioLogado.Substring(0, 20) : NomeUsuarioLogado),
                                        conProdata,
                                        transProdata
                                        );

                                    int n;
                                    // A numeric reply means success and is the user code shown to
                                    // the operator afterwards. Any other reply is treated as an
                                    // error message and thrown, which rolls back both
                                    // transactions.
                                    if (Int32.TryParse(msg, out n))
                                    {
                                        transProdata.Commit();
                                    }
                                    else
                                    {
                                        throw new Exception(msg);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // If Open or BeginTransaction failed, transProdata is still
                                    // null here and there is nothing to roll back.
                                    if (transProdata != null)
                                        transProdata.Rollback();
                                    // Rethrowing reaches the outer catch, which rolls back the
                                    // local save as well.
                                    throw new Exception(ex.Message);
                                }
                                finally
                                { 
                                    conProdata.Close();
                                    conProdata.Dispose(); 
                                }
                            }

                            // The activation is already committed at this point, so a failure in
                            // this commit rolls back only the local save.
                            trans.Commit();

                            // Clearing the form before the alert leaves the page ready for the
                            // next protocol. msg still holds the code from the activation.
                            LimpaForm();

                            Utilitarios.Alerta(btnExibir, "O usuário foi exportado para o sistema VT Web Admin com o código de usuário: " + msg);
                        }
                        catch (Exception ex)
                        {  
                            // trans is null if con.Open failed, and has no connection once
                            // committed: then there is nothing to roll back.
                            if (trans != null && trans.Connection != null)
                                trans.Rollback();
                            // Every failure ends as a plain Exception that the catch at the end of
                            // Confirmar shows as an alert.
                            throw new Exception(ex.Message);
                        }
                        finally
                        { 
                            con.Close();
                            con.Dispose(); 
                        }
                    }


                }
                else
                {
                    // Validation messages are shown together in one alert, and nothing is written.
                    Utilitarios.Alerta(btnExibir, msgErro);

                    return;
                }
            }
            catch (Exception ex)
            {
                // All errors end here as an alert. The form keeps the operator's values so the
                // confirmation can be retried.
                Utilitarios.Alerta(btnCancelar, ex.Message);
            }
        }

        /// <summary>
        /// Blanks every field, hides the panel, disables Confirm and Cancel, and re-enables the
        /// search. The protocol text and the table in view state are left as they are.
        /// </summary>
        private void LimpaForm()
        {
            txtNome.Text = String.Empty;
            rbSexo.SelectedIndex = -1;
            txtDataNasc.Text = String.Empty;
            txtRGNumero.Text = String.Empty;
            ddlRGOrgao.SelectedValue = String.Empty;
            txtRGUF.Text = string.Empty;
            txtCPF.Text = String.Empty;
            txtNomeMae.Text = String.Empty;
            txtNomePai.Text = String.Empty;
            ddlMunicipio.SelectedValue = String.Empty;
            txtLogradouro.Text = String.Empty;
            txtNumero.Text = String.Empty;
            txtBairro.Text = String.Empty;
            txtComplemento.Text = String.Empty;
            txtCEP.Text = String.Empty;
            txtFone1.Text = String.Empty;
            txtFone2.Text = String.Empty;
            txtEmail.Text = String.Empty;
            txtCodCartao.Text = String.Empty;
            txtCodUsuario.Text = String.Empty;
            rbVia.SelectedIndex = -1;


            pnlPreCadastro.Visible = false;

            btnConfirmar.Enabled = false;
            btnCancelar.Enabled = false;
            btnExibir.Enabled = true;
            txtProtocolo.Enabled = true;

            txtProtocolo.Focus();
        }
    }
}
