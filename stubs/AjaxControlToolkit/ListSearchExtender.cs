// Stand-in for AjaxControlToolkit: ListSearchExtender. Browsers already type-ahead in a focused <select>;
// this only shows PromptText as the list's tooltip.
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ListSearchExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PromptText { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            Control target = (NamingContainer ?? Page).FindControl(TargetControlID ?? "");
            if (target == null || string.IsNullOrEmpty(PromptText)) return;
            w.Write("<script>(function(){{var s=document.getElementById('{0}');if(s)s.title='{1}';}})();</script>",
                    target.ClientID, HttpUtility.JavaScriptStringEncode(PromptText));
        }
    }
}
