namespace Configuracoes.WebForms.EscTurma
{
    public partial class CadEscTurma
    {
        protected global::DevExpress.Web.ASPxPageControl ASPxPageControl1;
        protected global::DevExpress.Web.ContentControl ContentControl1;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::Utils.Controls.TextBoxUtils txtIdIntegracaoInst;
        protected global::Utils.Controls.TextBoxUtils txtRazaoSocialInst;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::Utils.Controls.DropDownListUtils ddlNivelEnsino;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender1;
        protected global::System.Web.UI.WebControls.Label Label10;
        protected global::Utils.Controls.DropDownListUtils ddlSerie;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender4;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::Utils.Controls.TextBoxUtils txtCodTurma;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::Utils.Controls.TextBoxUtils txtObservacao;
        protected global::DevExpress.Web.ContentControl ContentControl2;
        protected global::System.Web.UI.WebControls.Label lblTemplate;
        protected global::System.Web.UI.WebControls.DropDownList ddlTemplate;
        protected global::AjaxControlToolkit.ListSearchExtender ListSearchExtender2;
        protected global::DevExpress.Web.ASPxButton btnAplicar;
        protected global::DevExpress.Web.ASPxButton btnLimpar;
        protected global::System.Web.UI.WebControls.Label Label7;
        protected global::Utils.Controls.CheckBoxUtils chkSEG_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkTER_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkQUA_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkQUI_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkSEX_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkSAB_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkDOM_MAT;
        protected global::Utils.Controls.CheckBoxUtils chkSEG_VES;
        protected global::Utils.Controls.CheckBoxUtils chkTER_VES;
        protected global::Utils.Controls.CheckBoxUtils chkQUA_VES;
        protected global::Utils.Controls.CheckBoxUtils chkQUI_VES;
        protected global::Utils.Controls.CheckBoxUtils chkSEX_VES;
        protected global::Utils.Controls.CheckBoxUtils chkSAB_VES;
        protected global::Utils.Controls.CheckBoxUtils chkDOM_VES;
        protected global::Utils.Controls.CheckBoxUtils chkSEG_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkTER_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkQUA_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkQUI_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkSEX_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkSAB_NOT;
        protected global::Utils.Controls.CheckBoxUtils chkDOM_NOT;
        protected global::DevExpress.Web.ASPxPopupControl popUp;
        protected global::System.Web.UI.WebControls.Button btnGeraPostBack;
        protected global::DevExpress.Web.ASPxButton btnSalvarNovo;
        protected global::DevExpress.Web.ASPxButton btnSalvarFechar;
        protected global::DevExpress.Web.ASPxButton btnHistorico;
        protected global::DevExpress.Web.ASPxButton btnFechar;
    }
}
