// Stand-in for DevExpress ASP.NET controls: ASPxButton is a plain submit button (postback, Click, Text, Enabled).
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class ASPxButton : Button { }
}
