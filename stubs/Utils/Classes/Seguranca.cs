// Stand-in for the maker's Utils library: authentication cookie and menu-based page access.
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;

namespace Utils.Classes
{
    public static class Seguranca
    {
        /// <summary>Forms ticket carrying userData, in the site-wide cookie (the applications share one machineKey).</summary>
        public static void CriarCookieAutenticacao(Page page, string login, int minutos, string userData)
        {
            DateTime agora = DateTime.Now;
            var ticket = new FormsAuthenticationTicket(1, login, agora, agora.AddMinutes(minutos), false, userData);
            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket))
            {
                Path = "/",
                HttpOnly = true
            };
            page.Response.Cookies.Set(cookie);
        }

        /// <summary>Sends the user to the start page when no menu row's URL is this page.</summary>
        public static void ControlaAcesso(Page page, DataTable menu)
        {
            bool permitido = menu != null && menu.Rows.Cast<DataRow>().Any(r =>
                string.Equals(Convert.ToString(r["URL"]).Split('?')[0], page.AppRelativeVirtualPath, StringComparison.OrdinalIgnoreCase));
            if (!permitido)
            {
                page.Session["Mensagem_Usuario"] = "Acesso negado a esta página!";
                page.Response.Redirect(page.ResolveUrl("~/Default.aspx"));
            }
        }

        /// <summary>True when idBotao is in the ';'-separated list botoes.</summary>
        public static bool HabilitaBotaoAcaoEspecifica(string botoes, string idBotao)
        {
            return (botoes ?? "").Split(';').Any(b => string.Equals(b.Trim(), idBotao, StringComparison.OrdinalIgnoreCase));
        }
    }
}
