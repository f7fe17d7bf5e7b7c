/*
 * Adds or edits a phone row in the Session table "pessoaTelefone" and can link it to one of the
 * person's addresses. The addresses come from the Session table "pessoaEndereco", including ones
 * not yet saved that carry temporary keys. The first request fills the address list and, on
 * Alterar, copies the existing row into the controls. Salvar writes the controls into a new or
 * found row. It then closes the pop-up with PopUpCadEnderecoEletronico's ScriptRetorno, or
 * redirects to a blank Incluir form.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes.PessoaEndereco;
using Configuracoes.Classes.PessoaTelefone;
using DevExpress.Web;
using Utils.Classes;
using Utils.Controls;

namespace Configuracoes.WebForms.PopUp
{
    /// <summary>
    /// A phone of the person in CadEscLocal's session list; nothing reaches the database until the
    /// school is saved.
    /// </summary>
    public partial class PopUpCadTelefone : CadastroBase
    {
        protected Label Label1, Label2, Label3;
        protected TextBoxUtils txtNumero;
        protected DropDownListUtils ddlEndereco;
        protected RadioButtonListUtils rbSituacao;
        protected ASPxButton btnSalvarNovo, btnSalvarFechar, btnFechar;

        private DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable pessoaTelefone
        {
            get { return (DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable)Session["pessoaTelefone"]; }
        }

        private DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable pessoaEndereco
        {
            get { return (DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable)Session["pessoaEndereco"]; }
        }

        /// <summary>
        /// A missing query value converts to 0; idPessoaTelefone is only read on Alterar.
        /// </summary>
        private decimal idPessoa { get { return Convert.ToDecimal(Request.QueryString["IdPessoa"]); } }

        private decimal idPessoaTelefone { get { return Convert.ToDecimal(Request.QueryString["IdPessoaTelefone"]); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Titulo = Utilitarios.GetAcao() == AcoesPagina.Alterar ? "Alterar Telefone" : "Incluir Telefone";

            if (!IsPostBack)
            {
                try
                {
                    // The person's addresses still in the list (new ones included), empty item first.
                    ddlEndereco.Items.Add(new ListItem("", ""));
                    // Current rows sorted by LOGRADOURO. Example label: "Rua A, 10 - Centro", or
                    // "Rua A - Centro" when NUMERO is null.
                    foreach (DsPESSOAENDERECO.PESSOAENDERECO_CONSULTARow end in pessoaEndereco.Select("", "LOGRADOURO"))
                        ddlEndereco.Items.Add(new ListItem(end.LOGRADOURO + (end.IsNUMERONull() ? "" : ", " + end.NUMERO) + " - " + end.NOMEMUNICIPIO, end.IDPESSOAENDERECO.ToString()));

                    if (Utilitarios.GetAcao() == AcoesPagina.Alterar)
                    {
                        // When no row matches, dr is null and reading dr.NUMERO throws into the
                        // catch.
                        DsPESSOATELEFONE.PESSOATELEFONE_CONSULTARow dr = pessoaTelefone.FindByIDPESSOAIDPESSOATELEFONE(idPessoa, idPessoaTelefone);
                        txtNumero.Text = dr.NUMERO;
                        // An address no longer in the list leaves the empty item selected, and
                        // saving then clears the phone's link.
                        ListItem item = dr.IsIDPESSOAENDERECONull() ? null : ddlEndereco.Items.FindByValue(dr.IDPESSOAENDERECO.ToString());
                        if (item != null)
                            ddlEndereco.SelectedValue = item.Value;
                        rbSituacao.SelectedValue = dr.SITUACAO.ToString();
                    }
                }
                catch (Exception ex)
                {
                    Utilitarios.Alerta(txtNumero, Utilitarios.MensagemErro(ex));
                }
                // The focus is set even when loading failed.
                ScriptManager.GetCurrent(Page).SetFocus(txtNumero);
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
            ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, PopUpCadEnderecoEletronico.ScriptRetorno, true);
        }

        private void Salvar(bool fechar)
        {
            string msg = Utilitarios.ValidaPreenchimento(Page);
            if (msg != string.Empty)
            {
                Utilitarios.Alerta(txtNumero, msg);
                return;
            }
            try
            {
                DsPESSOATELEFONE.PESSOATELEFONE_CONSULTARow dr;
                if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                {
                    // Temporary key <= 0, unique in the list; the save gives the real one.
                    dr = pessoaTelefone.NewPESSOATELEFONE_CONSULTARow();
                    dr.IDPESSOA = idPessoa;
                    // Example: keys 3 and -2 give min(0, -2) - 1 = -3.
                    dr.IDPESSOATELEFONE = ChaveTemporaria(pessoaTelefone, "IDPESSOATELEFONE");
                }
                else
                    dr = pessoaTelefone.FindByIDPESSOAIDPESSOATELEFONE(idPessoa, idPessoaTelefone);

                dr.NUMERO = txtNumero.Text.Trim();
                // The empty item removes the link, so both the address id and its text are cleared
                // together.
                if (ddlEndereco.SelectedValue == string.Empty)
                {
                    dr.SetIDPESSOAENDERECONull();
                    dr.SetLOGRADOURONull();
                }
                else
                {
                    dr.IDPESSOAENDERECO = decimal.Parse(ddlEndereco.SelectedValue);
                    // LOGRADOURO receives the whole list label, number and municipality included,
                    // not only the street.
                    dr.LOGRADOURO = ddlEndereco.SelectedItem.Text;
                }
                // decimal.Parse throws when no situation is chosen; the catch below reports it,
                // and a new row is then never added.
                dr.SITUACAO = decimal.Parse(rbSituacao.SelectedValue);
                dr.DESCSITUACAO = rbSituacao.SelectedItem.Text;

                // Only a newly created row is Detached; a found row already belongs to the table.
                if (dr.RowState == DataRowState.Detached)
                    pessoaTelefone.AddPESSOATELEFONE_CONSULTARow(dr);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtNumero, Utilitarios.MensagemErro(ex));
                return;
            }

            if (fechar)
                ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, PopUpCadEnderecoEletronico.ScriptRetorno, true);
            else
            {
                ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Salvo = true;
                // Salvo makes the master show the notice after this redirect. The new URL keeps
                // only IdPessoa, so the form reloads blank in Incluir mode.
                Response.Redirect(Utilitarios.Redirecionar(Page.Request.Path, AcoesPagina.Incluir, "IdPessoa", idPessoa.ToString()));
            }
        }
    }
}
