// Stand-in for DevExpress ASP.NET controls: ASPxPopupControl (box with a header and an iframe showing ContentUrl).
// Client side: window[ClientInstanceName].Show() / .Hide(). ShowOnPageLoad shows it on this response only.
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum PopupVerticalAlign { WindowCenter, Above, Below, TopSides, BottomSides, Middle, NotSet }

    public class ASPxPopupControl : WebControl
    {
        public string ClientInstanceName { get; set; }
        public string ContentUrl { get { return (string)ViewState["ContentUrl"]; } set { ViewState["ContentUrl"] = value; } }
        public string HeaderText { get { return (string)ViewState["HeaderText"]; } set { ViewState["HeaderText"] = value; } }
        public bool Modal { get { return (bool)(ViewState["Modal"] ?? false); } set { ViewState["Modal"] = value; } }
        public bool ShowCloseButton { get { return (bool)(ViewState["Close"] ?? true); } set { ViewState["Close"] = value; } }
        public PopupVerticalAlign PopupVerticalAlign
        {
            get { return (PopupVerticalAlign)(ViewState["VAlign"] ?? PopupVerticalAlign.NotSet); }
            set { ViewState["VAlign"] = value; }
        }
        public bool ShowOnPageLoad { get; set; } // plain field: not kept over postbacks

        protected override void Render(HtmlTextWriter w)
        {
            string id = ClientID, name = string.IsNullOrEmpty(ClientInstanceName) ? id : ClientInstanceName;
            string url = (ContentUrl ?? "").StartsWith("~") ? ResolveClientUrl(ContentUrl) : ContentUrl ?? "";
            string width = Width.IsEmpty ? "600px" : Width.ToString(CultureInfo.InvariantCulture);
            string height = Height.IsEmpty ? "400px" : Height.ToString(CultureInfo.InvariantCulture);
            // Only WindowCenter centres the box vertically here; every other value, NotSet
            // included, puts it 20px below the window top, while DevExpress places Above, Below
            // and the side values against a popup element.
            string top = PopupVerticalAlign == PopupVerticalAlign.WindowCenter ? "top:50%;transform:translate(-50%,-50%)" : "top:20px;transform:translateX(-50%)";
            w.Write("<div id=\"{0}\" class=\"dxpc\" style=\"display:{1}\">", id, ShowOnPageLoad ? "block" : "none");
            if (Modal)
                w.Write("<div style=\"position:fixed;left:0;top:0;right:0;bottom:0;background:rgba(0,0,0,.4);z-index:1000\"></div>");
            w.Write("<div style=\"position:fixed;left:50%;{0};width:{1};z-index:1001;background:#fff;border:1px solid #777\">", top, width);
            w.Write("<div class=\"dxpc-header\" style=\"background:#dde;padding:4px;font-weight:bold\">{0}", HttpUtility.HtmlEncode(HeaderText));
            if (ShowCloseButton)
                w.Write("<a href=\"javascript:void(0)\" class=\"dxpc-close\" style=\"float:right\" onclick=\"window['{0}'].Hide()\">X</a>", name);
            // Height sizes only the iframe, so the box is taller by its header, whereas
            // DevExpress's Height covers the whole popup window.
            w.Write("</div><iframe id=\"{0}_frame\" {1}=\"{2}\" style=\"width:100%;height:{3};border:0\"></iframe></div></div>",
                    id, ShowOnPageLoad ? "src" : "data-src", HttpUtility.HtmlAttributeEncode(url), height);
            w.Write("<script>window['{0}']={{Show:function(){{var f=document.getElementById('{1}_frame');" +
                    "if(!f.getAttribute('src'))f.src=f.getAttribute('data-src');document.getElementById('{1}').style.display='block';}}," +
                    "Hide:function(){{document.getElementById('{1}').style.display='none';}}}};</script>", name, id);
        }
    }
}
