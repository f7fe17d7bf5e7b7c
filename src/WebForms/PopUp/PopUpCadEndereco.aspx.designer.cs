namespace Configuracoes.WebForms.PopUp
{
    public partial class PopUpCadEndereco
    {
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::Utils.Controls.DropDownListUtils ddlTipoEndereco;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender4;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::Utils.Controls.DropDownListUtils ddlPais;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender1;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::Utils.Controls.DropDownListUtils ddlUF;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender2;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::Utils.Controls.DropDownListUtils ddlMunicipio;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender3;
        protected global::System.Web.UI.WebControls.Label Label12;
        protected global::Utils.Controls.TextBoxUtils txtLogradouro;
        protected global::System.Web.UI.WebControls.Label Label18;
        protected global::Utils.Controls.TextBoxUtils txtNumero;
        protected global::System.Web.UI.WebControls.Label Label20;
        protected global::Utils.Controls.TextBoxUtils txtBairro;
        protected global::System.Web.UI.WebControls.Label Label22;
        protected global::Utils.Controls.TextBoxUtils txtComplemento;
        protected global::System.Web.UI.WebControls.Label Label23;
        protected global::Utils.Controls.TextBoxUtils txtCEP;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::Utils.Controls.RadioButtonListUtils rbPrincipal;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::Utils.Controls.RadioButtonListUtils rbSituacao;
        protected global::DevExpress.Web.ASPxButton btnSalvarNovo;
        protected global::DevExpress.Web.ASPxButton btnSalvarFechar;
        protected global::DevExpress.Web.ASPxButton btnFechar;
    }
}
