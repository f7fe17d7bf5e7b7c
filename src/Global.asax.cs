using System;
using System.Web;
using System.Web.Security;
using Configuracoes.Classes;

namespace Configuracoes
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// A new (or cleared, after Sair) session is filled from the user data of the Forms ticket
        /// written by the login (idUsuario, NomeCompleto, AlteraSenha, idEmpresa, nomeEmpresa,
        /// dataHoraLogon), so every page finds the logged user in the session.
        /// </summary>
        protected void Application_PostAcquireRequestState(object sender, EventArgs e)
        {
            FormsIdentity identidade = Context.User == null ? null : Context.User.Identity as FormsIdentity;
            if (identidade == null || Context.Session == null || Session[Sessoes.IdUsuario_Logado.ToString()] != null)
                return;

            var dados = HttpUtility.ParseQueryString(identidade.Ticket.UserData);
            Session[Sessoes.IdUsuario_Logado.ToString()] = dados["idUsuario"];
            Session[Sessoes.NomeUsuario_Logado.ToString()] = dados["NomeCompleto"];
            Session[Sessoes.LoginUsuario_Logado.ToString()] = Context.User.Identity.Name; // through IIdentity: Mono's FormsIdentity is no ClaimsIdentity
            Session[Sessoes.IdEmpresa_Logado.ToString()] = dados["idEmpresa"];
            Session[Sessoes.NomeEmpresa_Logado.ToString()] = dados["nomeEmpresa"];
            Session[Sessoes.DataHora_Logon.ToString()] = dados["dataHoraLogon"];
            Session[Sessoes.AlteraSenha_Login.ToString()] = dados["AlteraSenha"];
            Session[Sessoes.Sigla_Modulo.ToString()] = "CF";
        }
    }
}
