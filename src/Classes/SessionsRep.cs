using System.Web.UI;

namespace Configuracoes.Classes
{
    /// <summary>
    /// Session access of the module: the key is the Sessoes member name (e.g. "IdUsuario_Logado").
    /// </summary>
    public static class SessionsRep
    {
        public static object GetSession(Page page, Sessoes sessao)
        {
            return page.Session[sessao.ToString()];
        }

        public static void AddSession(Page page, Sessoes sessao, object valor)
        {
            page.Session[sessao.ToString()] = valor;
        }
    }
}
