// Stand-in for the maker's Lib library: PopUpModalDX (opens an ASPxPopupControl on this response).
using System.Web.UI.WebControls;
using DevExpress.Web;

namespace Lib
{
    public static class PopUpModalDX
    {
        public static void CriarPopupModal(ASPxPopupControl popup, int altura, int largura, bool modal, bool botaoFechar,
                                           PopupVerticalAlign alinhamento, string titulo, string url)
        {
            popup.Height = Unit.Pixel(altura);
            popup.Width = Unit.Pixel(largura);
            popup.Modal = modal;
            popup.ShowCloseButton = botaoFechar;
            popup.PopupVerticalAlign = alinhamento;
            popup.HeaderText = titulo;
            popup.ContentUrl = url;
            popup.ShowOnPageLoad = true;
        }
    }
}
