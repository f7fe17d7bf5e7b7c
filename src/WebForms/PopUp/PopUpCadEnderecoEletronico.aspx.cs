/*
 * Adds or edits an e-mail or home page row in the person's Session table
 * "pessoaEnderecoEletronico". The row is keyed by the IdPessoa and IdPessoaEnderecoEletronico
 * query values. On Alterar the first request copies the row into the controls. Salvar validates
 * the input, then either creates a row with a temporary key or updates the row it finds. It then
 * closes the pop-up through ScriptRetorno, or reloads itself empty in Incluir mode for another
 * entry.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes.PessoaEnderecoEletronico;
using DevExpress.Web;
using Utils.Classes;
using Utils.Controls;

namespace Configuracoes.WebForms.PopUp
{
    /// <summary>
    /// An e-mail or home page of the person in CadEscLocal's session list; nothing reaches the
    /// database until the school is saved.
    /// </summary>
    public partial class PopUpCadEnderecoEletronico : CadastroBase
    {
        /// <summary>Closes the pop-up and lets CadEscLocal rebind its grids (as PopUpCadEndereco does).</summary>
        internal const string ScriptRetorno = @"
                function Retorno() 
                {
                    window.parent.popUp.Hide();
                    window.parent.CallBackAtualizaForm(this);
                };
                Retorno();";

        protected Label Label1, Label2, Label3;
        protected DropDownListUtils ddlTipo;
        protected TextBoxUtils txtEndereco;
        protected RadioButtonListUtils rbSituacao;
        protected ASPxButton btnSalvarNovo, btnSalvarFechar, btnFechar;

        /// <summary>
        /// Returns null when the Session has no such table; the later calls then throw inside their
        /// try blocks and show an alert.
        /// </summary>
        private DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable pessoaEnderecoEletronico
        {
            get { return (DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable)Session["pessoaEnderecoEletronico"]; }
        }

        private decimal idPessoa { get { return Convert.ToDecimal(Request.QueryString["IdPessoa"]); } }

        /// <summary>
        /// Convert.ToDecimal of a missing query value gives 0, which is what Incluir sees here.
        /// </summary>
        private decimal idPessoaEnderecoEletronico { get { return Convert.ToDecimal(Request.QueryString["IdPessoaEnderecoEletronico"]); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Titulo = Utilitarios.GetAcao() == AcoesPagina.Alterar ? "Alterar Endereço Eletrônico" : "Incluir Endereço Eletrônico";

            // Only on the first request, so a postback never overwrites what the user typed.
            if (!IsPostBack && Utilitarios.GetAcao() == AcoesPagina.Alterar)
            {
                try
                {
                    // When no row matches, dr is null and reading dr.TIPO throws; the catch shows
                    // the error.
                    DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTARow dr = pessoaEnderecoEletronico.FindByIDPESSOAIDPESSOAENDERECOELETRONICO(idPessoa, idPessoaEnderecoEletronico);
                    ddlTipo.SelectedValue = dr.TIPO.ToString();
                    txtEndereco.Text = dr.ENDERECO;
                    rbSituacao.SelectedValue = dr.SITUACAO.ToString();
                }
                catch (Exception ex)
                {
                    Utilitarios.Alerta(txtEndereco, Utilitarios.MensagemErro(ex));
                }
            }
            if (!IsPostBack)
                ScriptManager.GetCurrent(Page).SetFocus(txtEndereco);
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
            ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, ScriptRetorno, true);
        }

        private void Salvar(bool fechar)
        {
            string msg = Utilitarios.ValidaPreenchimento(Page);
            // The e-mail format is checked only after the required fields pass, and only for type
            // "1".
            if (msg == string.Empty && ddlTipo.SelectedValue == "1" && !Validacoes.ValidarEmail(txtEndereco.Text))
                msg = " - O E-mail informado é inválido!";
            if (msg != string.Empty)
            {
                Utilitarios.Alerta(txtEndereco, msg);
                return;
            }
            try
            {
                DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTARow dr;
                if (Utilitarios.GetAcao() == AcoesPagina.Incluir)
                {
                    // The new row stays detached until the end of the try, so a Parse failure
                    // leaves the list unchanged.
                    dr = pessoaEnderecoEletronico.NewPESSOAENDERECOELETRONICO_CONSULTARow();
                    dr.IDPESSOA = idPessoa;
                    // Example: existing keys 5 and 7 give min(0, 5) - 1 = -1; with -1 already
                    // present the next key is -2; an empty list gives -1.
                    dr.IDPESSOAENDERECOELETRONICO = ChaveTemporaria(pessoaEnderecoEletronico, "IDPESSOAENDERECOELETRONICO");
                }
                else
                    dr = pessoaEnderecoEletronico.FindByIDPESSOAIDPESSOAENDERECOELETRONICO(idPessoa, idPessoaEnderecoEletronico);

                dr.TIPO = decimal.Parse(ddlTipo.SelectedValue);
                // The display texts are stored with the codes so the parent grid can show them
                // without a lookup.
                dr.DESCTIPO = ddlTipo.SelectedItem.Text;
                dr.ENDERECO = txtEndereco.Text.Trim();
                dr.SITUACAO = decimal.Parse(rbSituacao.SelectedValue);
                dr.DESCSITUACAO = rbSituacao.SelectedItem.Text;

                // Only a newly created row is Detached; a found row already belongs to the table.
                if (dr.RowState == DataRowState.Detached)
                    pessoaEnderecoEletronico.AddPESSOAENDERECOELETRONICO_CONSULTARow(dr);
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(txtEndereco, Utilitarios.MensagemErro(ex));
                return;
            }

            if (fechar)
                ScriptManager.RegisterStartupScript(Page, GetType(), "Retorno_" + ClientID, ScriptRetorno, true);
            else
            {
                ((Configuracoes.Library.MasterPages.PopUpCadastro)Master).Salvo = true;
                // Page.Request.Path carries no query, so the new URL keeps only IdPessoa and the
                // form comes back blank. Salvo makes the master show the notice after this
                // redirect.
                Response.Redirect(Utilitarios.Redirecionar(Page.Request.Path, AcoesPagina.Incluir, "IdPessoa", idPessoa.ToString()));
            }
        }
    }
}
