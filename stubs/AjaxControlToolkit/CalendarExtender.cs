// Stand-in for AjaxControlToolkit: CalendarExtender. Clicking the target text box opens the browser's date
// picker (a hidden <input type="date">, opened on the box's date); the chosen date is written into the box in
// Format (dd, MM, yyyy).
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        private string format = "dd/MM/yyyy";
        public string TargetControlID { get; set; }
        public string Format { get { return format; } set { format = value; } }

        protected override void Render(HtmlTextWriter w)
        {
            Control target = (NamingContainer ?? Page).FindControl(TargetControlID ?? "");
            if (target == null) return;
            w.Write("<script>(function(){{var t=document.getElementById('{0}'),d=document.createElement('input');if(!t)return;" +
                    "d.type='date';d.style.cssText='position:absolute;width:1px;height:1px;opacity:0;border:0;padding:0';" +
                    "t.parentNode.insertBefore(d,t.nextSibling);" +
                    "t.addEventListener('click',function(){{var f='{1}',v=t.value;" +
                    "d.value=v.length==f.length?v.substr(f.indexOf('yyyy'),4)+'-'+v.substr(f.indexOf('MM'),2)+'-'+v.substr(f.indexOf('dd'),2):'';" +
                    "try{{d.showPicker();}}catch(e){{d.focus();}}}});" +
                    "d.addEventListener('change',function(){{var p=d.value.split('-');if(p.length<3)return;" +
                    "t.value='{1}'.replace('yyyy',p[0]).replace('MM',p[1]).replace('dd',p[2]);}});}})();</script>",
                    target.ClientID, HttpUtility.JavaScriptStringEncode(Format));
        }
    }
}
