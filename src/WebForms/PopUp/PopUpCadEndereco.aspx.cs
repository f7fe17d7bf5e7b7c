/*
 * Adds or edits one address of a person in a typed address table that the page reads from the
 * session, and then hands control back to a parent page. On the first request, Page_Load reads the
 * default country and UF into ViewState. It then stores the person id and the optional address id
 * from the query string in the session and fills the combos through PreparaInclusao or
 * PreparaAlteracao. Choosing a country cascades into the UF and municipality lists through
 * atualizaUF and CarregaMunicipio. Salvar validates the form, then adds a row or updates the row
 * keyed by idPessoa and idPessoaEndereco, clears the address id and lets Salvo either close the
 * popup or reopen it empty.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;
using Utils.Classes;

namespace Configuracoes.WebForms.PopUp
{
    public partial class PopUpCadEndereco : CadastroBase
    {
        /// <summary>
        /// Kept in the session under "idPessoa", so the value survives postbacks and the redirect
        /// done by Salvo.
        /// </summary>
        private decimal idPessoa
        {
            get { return Utilitarios.GetSession<decimal>(Page, "idPessoa", false); }
            set { Utilitarios.AddSession(this, "idPessoa", value); }
        }

        /// <summary>
        /// In insert mode no address id comes from the query string, so Salvar reads this getter
        /// and the new row receives the temporary key. Clearing the session value after a save or
        /// close is what lets the next insertion get a new key instead of reusing the last one.
        /// </summary>
        private decimal idPessoaEndereco
        {
            get
            {
                // Reads the value as decimal? so that a missing entry (null) can be told apart
                // from a stored id.
                if (Utilitarios.GetSession<decimal?>(Page, "idPessoaEndereco", false).HasValue)
                    return Utilitarios.GetSession<decimal>(Page, "idPessoaEndereco", false);
                else
                {
                    // With no id in the session, a temporary key (<= 0, not used in the list) is
                    // returned. The value is not stored here, so it lasts only as long as the
                    // caller keeps it.
                    return ChaveTemporaria(pessoaEndereco, "IDPESSOAENDERECO");
                }
            }
            set { Utilitarios.AddSession(this, "idPessoaEndereco", value); }
        }

        /// <summary>
        /// The getter casts Session["pessoaEndereco"] directly, so the table must already be in the
        /// session before this popup opens. Without it, Rows.Count and the FindBy calls below
        /// throw, and the catch blocks only show an alert.
        /// </summary>
        private Configuracoes.Classes.PessoaEndereco.DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable pessoaEndereco
        {
            get { return (Configuracoes.Classes.PessoaEndereco.DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable)Session["pessoaEndereco"]; }
            set { Session.Add("pessoaEndereco", value); }
        }

        /// <summary>
        /// Stored in ViewState, so it is loaded once by ObtemParametros and carried across
        /// postbacks. An unset value reads as an empty string, and every use is a plain string
        /// comparison with ddlPais.SelectedValue.
        /// </summary>
        private string idPaisPadrao
        {
            get
            {
                if (Utilitarios.GetViewState(ViewState, "idPaisPadrao", false, null) != null)
                    return (string)Utilitarios.GetViewState(ViewState, "idPaisPadrao", false, null);
                else
                    return string.Empty;
            }
            set { Utilitarios.AddViewState(ViewState, "idPaisPadrao", value); }
        }

        /// <summary>
        /// Same storage rule as idPaisPadrao; used only to preselect a UF when the default country
        /// is chosen.
        /// </summary>
        private string UFPadrao
        {
            get
            {
                if (Utilitarios.GetViewState(ViewState, "UFPadrao", false, null) != null)
                    return (string)Utilitarios.GetViewState(ViewState, "UFPadrao", false, null);
                else
                    return string.Empty;
            }
            set { Utilitarios.AddViewState(ViewState, "UFPadrao", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Titulo = Utilitarios.GetAcao() == AcoesPagina.Alterar ? "Alterar Endereço" : "Incluir Endereço";

            // ObtemParametros has to run before PreparaInclusao or PreparaAlteracao, because both
            // compare against idPaisPadrao and UFPadrao.
            if (!IsPostBack)
            {
                ObtemParametros();

                // Convert.ToDecimal returns 0 for a null string, so a missing IdPessoa becomes
                // person 0 rather than an error.
                idPessoa = Convert.ToDecimal(Request.QueryString["IdPessoa"]);

                // The session value is overwritten only when the query string carries an id;
                // otherwise whatever is stored stays, or the getter falls back to a temporary key.
                if (Request.QueryString["IdPessoaEndereco"] != null)
                    idPessoaEndereco = Convert.ToDecimal(Request.QueryString["IdPessoaEndereco"]);

                if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                    PreparaInclusao();
                else
                    PreparaAlteracao();

                ScriptManager.GetCurrent(Page).SetFocus(ddlTipoEndereco);
            }
            else
            {
                // Post data is loaded before Page_Load, so the CEP mask follows the country
                // selected in the request being processed.
                FormataCEP();
            }
        }

        #region Eventos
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
            // Clears the address id so that the next time the popup opens in insert mode it gets a
            // new temporary key.
            Utilitarios.AddSession(this, "idPessoaEndereco", null);

            // The parent page must define popUp.Hide and CallBackAtualizaForm, or the script fails
            // on the client after the popup is closed.
            string scriptTela = @"
                function Retorno() 
                {
                    window.parent.popUp.Hide();
                    window.parent.CallBackAtualizaForm(this);
                };
                Retorno();";
            // Adding ClientID to the key keeps the registration unique per page instance. Salvo
            // uses the same key and script.
            ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, scriptTela, true);
        }

        protected void ddlPais_SelectedIndexChanged(object sender, EventArgs e)
        {
            atualizaUF(ddlPais.SelectedValue);
        }

        protected void ddlUF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // decimal.Parse throws if no country is selected; this handler assumes the country
            // list has a selection.
            CarregaMunicipio(decimal.Parse(ddlPais.SelectedValue), ddlUF.SelectedValue);
            ScriptManager.GetCurrent(Page).SetFocus(ddlMunicipio);
        }
        #endregion

        #region Preparar
        private void PreparaInclusao()
        {
            try
            {
                Utilitarios.PreparaInclusao(Page);

                CarregaTipoEndereco();
                CarregaPais();

                // The default country is selected only if it appears in the list. Otherwise the
                // list keeps its initial selection, and atualizaUF treats that country as a
                // non-default one.
                ListItem idPais = ddlPais.Items.FindByValue(idPaisPadrao);
                if (idPais != null)
                    ddlPais.SelectedValue = idPais.Value;

                atualizaUF(ddlPais.SelectedValue);

                // The person's first address defaults to principal: an empty table gives "1", and
                // one or more rows give "0".
                this.rbPrincipal.SelectedValue = pessoaEndereco.Rows.Count == 0 ? "1" : "0";
            }
            catch (System.Exception ex)
            {
                Utilitarios.Alerta(this.txtBairro, Utilitarios.MensagemErro(ex));
            }
        }

        private void PreparaAlteracao()
        {
            try
            {
                CarregaTipoEndereco();
                CarregaPais();
                // Unlike inclusion, the UF list is loaded unconditionally here. The ddlUF.Enabled
                // assignment at the end then disables it when the row's country is not the default
                // one.
                CarregaUF();

                // A typed FindBy method returns null when the key is not in the table, so the
                // field reads below would throw and end in the alert.
                Configuracoes.Classes.PessoaEndereco.DsPESSOAENDERECO.PESSOAENDERECO_CONSULTARow drEndereco = pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco);

                ListItem itemLista = ddlPais.Items.FindByValue(drEndereco.IDPAIS.ToString());
                if (itemLista != null)
                {
                    ddlPais.SelectedValue = itemLista.Value;
                }

                if (!drEndereco.IsUFNull())
                {
                    itemLista = ddlUF.Items.FindByValue(drEndereco.UF);
                    if (itemLista != null)
                        ddlUF.SelectedValue = itemLista.Value;
                }

                // Passes null instead of an empty string when no UF is selected, the same value
                // atualizaUF uses for countries other than the default.
                CarregaMunicipio(decimal.Parse(ddlPais.SelectedValue), ddlUF.SelectedValue != string.Empty ? ddlUF.SelectedValue : null);
                itemLista = ddlMunicipio.Items.FindByValue(drEndereco.IDMUNICIPIO.ToString());
                if (itemLista != null)
                    ddlMunicipio.SelectedValue = itemLista.Value;

                txtLogradouro.Text = !drEndereco.IsLOGRADOURONull() ? drEndereco.LOGRADOURO : string.Empty;
                txtNumero.Text = !drEndereco.IsNUMERONull() ? drEndereco.NUMERO : string.Empty;
                txtBairro.Text = !drEndereco.IsBAIRRONull() ? drEndereco.BAIRRO : string.Empty;
                txtComplemento.Text = !drEndereco.IsCOMPLEMENTONull() ? drEndereco.COMPLEMENTO : string.Empty;
                txtCEP.Text = !drEndereco.IsCEPNull() ? drEndereco.CEP : string.Empty;

                // The radio lists must contain the row's values as text; for example, PRINCIPAL 1
                // selects "1". Setting a value that is not in the list throws, which the catch
                // turns into an alert.
                rbPrincipal.SelectedValue = drEndereco.PRINCIPAL.ToString();
                rbSituacao.SelectedValue = drEndereco.SITUACAO.ToString();
                ddlTipoEndereco.SelectedValue = drEndereco.TIPO.ToString();

                // Applies the same rule atualizaUF uses: the UF list is editable only for the
                // default country.
                ddlUF.Enabled = ddlPais.SelectedValue == idPaisPadrao;
            }
            catch (System.Exception ex)
            {
                Utilitarios.Alerta(this.txtBairro, Utilitarios.MensagemErro(ex));
            }
        }
        #endregion

        #region Carregar Combos
        private void CarregaTipoEndereco()
        {
            ddlTipoEndereco.Items.Clear();
            ddlTipoEndereco.Items.AddRange(Dominio.GetDominio(Dominio.Dominios.DomTipoEndereco));
            // New and edited forms both start with address type "2" selected. In edit mode
            // PreparaAlteracao then selects the row's type.
            this.ddlTipoEndereco.SelectedValue = "2";
        }

        private void CarregaPais()
        {
            Configuracoes.Classes.Pais.PAIS Pais = new Configuracoes.Classes.Pais.PAIS();
            ddlPais.Items.Clear();
            ddlPais.Items.AddRange(Pais.GetListaPaises(null, null, "1"));
        }

        private void CarregaUF()
        {
            ddlUF.Items.Clear();
            ddlUF.Items.AddRange(Dominio.GetDominio(Dominio.Dominios.DomUF));
        }

        /// <summary>
        /// The list is cleared before AddRange, so repeated cascades replace the municipalities
        /// instead of appending to them.
        /// </summary>
        private void CarregaMunicipio(decimal IdPais, string UF)
        {
            Configuracoes.Classes.Municipio.MUNICIPIO Municipio = new Configuracoes.Classes.Municipio.MUNICIPIO();
            ddlMunicipio.Items.Clear();
            ddlMunicipio.Items.AddRange(Municipio.GetListaMunicipio(null, null, IdPais.ToString(), UF, "1", null));
        }
        #endregion

        #region Salvar
        private void Salvar(bool fechar)
        {
            string validaPreenchimento = Utilitarios.ValidaPreenchimento(Page);
            // ValidaPreenchimento returns an empty string when the page passes validation; any
            // other text is the message shown in the else branch.
            if (validaPreenchimento == string.Empty)
            {
                try
                {
                    if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                    {
                        // The new row's key pairs the person id with the temporary address key
                        // from the getter. A row with the same pair already in the table makes the
                        // add throw, and the error is shown as an alert.
                        Configuracoes.Classes.PessoaEndereco.DsPESSOAENDERECO.PESSOAENDERECO_CONSULTARow drEndereco = pessoaEndereco.NewPESSOAENDERECO_CONSULTARow();
                        drEndereco.IDPESSOA = idPessoa;
                        drEndereco.IDPESSOAENDERECO = idPessoaEndereco;
                        drEndereco.IDPAIS = decimal.Parse(ddlPais.SelectedValue);
                        drEndereco.NOMEPAIS = ddlPais.SelectedItem.Text;
                        // With a non-default country the UF list is empty, so UF is saved as an
                        // empty string, not as null like the text fields below.
                        drEndereco.UF = ddlUF.SelectedValue;
                        drEndereco.IDMUNICIPIO = decimal.Parse(ddlMunicipio.SelectedValue);
                        drEndereco.NOMEMUNICIPIO = ddlMunicipio.SelectedItem.Text;
                        drEndereco.LOGRADOURO = txtLogradouro.Text;
                        // Empty text is saved as null, so the Is...Null checks in PreparaAlteracao
                        // turn it back into empty text when the address is edited.
                        drEndereco.NUMERO = txtNumero.Text.Equals(string.Empty) ? null : txtNumero.Text;
                        drEndereco.BAIRRO = txtBairro.Text.Equals(string.Empty) ? null : txtBairro.Text;
                        drEndereco.COMPLEMENTO = txtComplemento.Text.Equals(string.Empty) ? null : txtComplemento.Text;
                        drEndereco.CEP = txtCEP.Text.Equals(string.Empty) ? null : txtCEP.Text;
                        drEndereco.SITUACAO = decimal.Parse(rbSituacao.SelectedValue);
                        drEndereco.PRINCIPAL = decimal.Parse(rbPrincipal.SelectedValue);
                        drEndereco.TIPO = decimal.Parse(ddlTipoEndereco.SelectedValue);
                        drEndereco.DESCTIPO = ddlTipoEndereco.SelectedItem.Text;
                        pessoaEndereco.AddPESSOAENDERECO_CONSULTARow(drEndereco);
                    }
                    else if (Utilitarios.GetAcao() == AcoesPagina.Alterar)
                    {
                        // Each assignment repeats the lookup by idPessoa and idPessoaEndereco. The
                        // row must exist, or the first assignment throws and nothing is changed.
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).IDPAIS = decimal.Parse(ddlPais.SelectedValue);
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).NOMEPAIS = ddlPais.SelectedItem.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).UF = ddlUF.SelectedValue;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).IDMUNICIPIO = decimal.Parse(ddlMunicipio.SelectedValue);
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).NOMEMUNICIPIO = ddlMunicipio.SelectedItem.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).LOGRADOURO = txtLogradouro.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).NUMERO = txtNumero.Text.Equals(string.Empty) ? null : txtNumero.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).BAIRRO = txtBairro.Text.Equals(string.Empty) ? null : txtBairro.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).COMPLEMENTO = txtComplemento.Text.Equals(string.Empty) ? null : txtComplemento.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).CEP = txtCEP.Text.Equals(string.Empty) ? null : txtCEP.Text;
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).SITUACAO = decimal.Parse(rbSituacao.SelectedValue);
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).PRINCIPAL = decimal.Parse(rbPrincipal.SelectedValue);
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).TIPO = decimal.Parse(ddlTipoEndereco.SelectedValue);
                        pessoaEndereco.FindByIDPESSOAIDPESSOAENDERECO(idPessoa, idPessoaEndereco).DESCTIPO = ddlTipoEndereco.SelectedItem.Text;
                    }

                    // Cleared only after the row was written; if anything above throws, the
                    // address id stays in the session.
                    Utilitarios.AddSession(this, "idPessoaEndereco", null);

                    Salvo(fechar);
                }
                catch (System.Exception ex)
                {
                    Utilitarios.Alerta(this.txtBairro, Utilitarios.MensagemErro(ex));
                }
            }
            else
            {
                Utilitarios.Alerta(this.txtBairro, validaPreenchimento);
            }
        }

        private void Salvo(bool fechar)
        {
            // true closes the popup through the parent page's callback; false reloads this page
            // ready for another insertion.
            if (fechar)
            {
                #region JavaScript
                string scriptTela = @"
                function Retorno() 
                {
                    window.parent.popUp.Hide();
                    window.parent.CallBackAtualizaForm(this);
                };
                Retorno();";
                #endregion
                ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, scriptTela, true);
            }
            else
            {
                ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Salvo = true;
                // The redirect reloads the page in insert mode with only IdPessoa. Page_Load then
                // treats it as a first request, and because the address id was already cleared,
                // the getter hands out a new temporary key.
                Response.Redirect(Utilitarios.Redirecionar(Page.Request.Path, AcoesPagina.Incluir, "IdPessoa", idPessoa.ToString()));
            }
        }
        #endregion

        #region Outros
        /// <summary>
        /// Both defaults are read for the company of the logged user, and an unset parameter leaves
        /// the default empty.
        /// </summary>
        private void ObtemParametros()
        {
            Configuracoes.Classes.Parametro.PARAMETRO Parametro = new Configuracoes.Classes.Parametro.PARAMETRO();
            this.idPaisPadrao = Parametro.GetValorParametro(base.IdEmpresaLogada.ToString(), null, null, "VTMANAGER", "PAISPADRAO", null);
            this.UFPadrao = Parametro.GetValorParametro(base.IdEmpresaLogada.ToString(), null, null, "VTMANAGER", "UFPADRAO", null);
        }

        /// <summary>
        /// Example: choosing the default country enables ddlUF, selects UFPadrao and loads its
        /// municipalities. Any other country empties and disables ddlUF and loads municipalities
        /// with a null UF.
        /// </summary>
        private void atualizaUF(string idPais)
        {
            // An empty country value clears both dependent lists, so no municipality remains from
            // an earlier country.
            if (idPais != string.Empty)
            {
                // Callers pass ddlPais.SelectedValue as idPais, so this check tests the same
                // value.
                if (ddlPais.SelectedValue != idPaisPadrao)
                {
                    ddlUF.Items.Clear();
                    ddlUF.Enabled = false;

                    CarregaMunicipio(decimal.Parse(ddlPais.SelectedValue), null);

                    ScriptManager.GetCurrent(Page).SetFocus(ddlMunicipio);
                }
                else
                {
                    ddlUF.Enabled = true;
                    CarregaUF();

                    // If UFPadrao is not in the list, no UF is selected and the municipality list
                    // keeps its previous items until the UF change handler runs.
                    ListItem itemUf = ddlUF.Items.FindByValue(UFPadrao);
                    if (itemUf != null)
                    {
                        ddlUF.SelectedValue = itemUf.Value;
                        CarregaMunicipio(decimal.Parse(ddlPais.SelectedValue), itemUf.Value);

                        ScriptManager.GetCurrent(Page).SetFocus(ddlUF);
                    }
                }
            }
            else
            {
                ddlUF.Items.Clear();
                ddlMunicipio.Items.Clear();
            }
        }

        /// <summary>
        /// Example: with the default country selected, the CEP box uses the CEP mask; any other
        /// country, or an unset default, leaves the box unformatted.
        /// </summary>
        private void FormataCEP()
        {
            this.txtCEP.Formato = ddlPais.SelectedValue == idPaisPadrao ?
                   Utils.Controls.TextBoxUtils.Formatacao.CEP : Utils.Controls.TextBoxUtils.Formatacao.NENHUM;
        }
        #endregion
    }
}
