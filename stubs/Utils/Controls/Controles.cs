// Stand-in for the maker's Utils library: form controls that carry the data column (Campo), the
// required flag and the label used by Utilitarios' Prepara*/ValidaPreenchimento.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Utils.Controls
{
    public class TextBoxUtils : TextBox
    {
        public enum Formatacao { NENHUM, CEP, CPF, CNPJ, DATA, NUMERO }

        public bool Required { get; set; }
        public string Campo { get; set; }
        public string Descricao { get; set; }

        // Kept in ViewState: pages change it on some postbacks only.
        public Formatacao Formato
        {
            get { return (Formatacao)(ViewState["Formato"] ?? Formatacao.NENHUM); }
            set { ViewState["Formato"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (Formato == Formatacao.CEP)
                writer.AddAttribute("onkeyup", "var v=this.value.replace(/\\D/g,'').substring(0,8);" +
                    "this.value=v.length>5?v.substring(0,5)+'-'+v.substring(5):v;");
            base.AddAttributesToRender(writer);
        }

        /// <summary>
        /// A multi-line box writes its text right after the new line that follows the textarea tag, with no indent:
        /// the browser keeps an indent as part of the value it posts back.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (TextMode != TextBoxMode.MultiLine)
            {
                base.Render(writer);
                return;
            }
            RenderBeginTag(writer);
            int recuo = writer.Indent;
            writer.Indent = 0;
            writer.WriteLine();
            HttpUtility.HtmlEncode(Text, writer);
            writer.Indent = recuo;
            RenderEndTag(writer);
        }
    }

    public class DropDownListUtils : DropDownList
    {
        public bool Required { get; set; }
        public string Campo { get; set; }
        public string Descricao { get; set; }
    }

    public class RadioButtonListUtils : RadioButtonList
    {
        public bool Required { get; set; }
        public string Campo { get; set; }
        public string Descricao { get; set; }
    }

    public class CheckBoxUtils : CheckBox
    {
        public string Campo { get; set; }
    }
}
