/*
 * Logs into the Configuracoes module through the access-control login page and checks several
 * things: the menu links, the hand-over to other modules, an unknown login, a user without rights
 * and logging out. Each test builds its own Navegador, so cookies and session are never shared
 * between tests.
 */
using Xunit;

namespace Configuracoes.Tests
{
    [Collection("Site")]
    public class LoginTests
    {
        private readonly Site site;

        public LoginTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void LoginComUsuarioCadastradoMostraOMenuDoModulo()
        {
            var nav = new Navegador(site).Entra("admin");

            // Every menu item is opened from a freshly reloaded root, so its link is always on the
            // page, and ClicaLink throws if the link is missing.
            Assert.EndsWith("/Configuracoes/", nav.Url.AbsolutePath);
            // Every page the menu lists opens without an error page (Navegador throws on one).
            foreach (string item in new[] { "Instituições de Ensino", "Turmas", "Parâmetros do Sistema", "Confirmação de Pré-Cadastro" })
                Assert.Contains("/Configuracoes/WebForms/", nav.Abre("/Configuracoes/").ClicaLink(item).Url.AbsolutePath);
        }

        [Fact]
        public void MenuEntregaOUsuarioAoControleDeAcesso()
        {
            // Each module reached from the menu must show the same logged-in user and its own
            // module name.
            var nav = new Navegador(site).Entra().ClicaLink("CONTROLE DE ACESSO");

            Assert.Equal("/ControleAcesso/", nav.Url.AbsolutePath);
            Assert.True(nav.Contem("ADMINISTRADOR"));
            Assert.True(nav.Contem("Módulo: ControleAcesso"));

            nav = new Navegador(site).Entra().ClicaLink("VT MANAGER");
            Assert.Equal("/VTManager/", nav.Url.AbsolutePath);
            Assert.True(nav.Contem("Módulo: VTManager"));
        }

        [Fact]
        public void LoginDesconhecidoERecusado()
        {
            // The login form is filled directly instead of through Entra, which would use a known
            // login.
            var nav = new Navegador(site).Abre("/Configuracoes/").Preenche("txtLogin", "ninguem").Clica("btnEntrar");

            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
            Assert.True(nav.Contem("Usuário não encontrado!"));
        }

        [Fact]
        public void UsuarioSemDireitoAPaginaVoltaAoInicio()
        {
            var nav = new Navegador(site).Entra("externo").Abre("/Configuracoes/WebForms/EscLocal/ConsEscLocal.aspx");

            // The "externo" login is sent back to Default.aspx with the denial alert.
            Assert.EndsWith("/Configuracoes/Default.aspx", nav.Url.AbsolutePath);
            Assert.Contains("Acesso negado", nav.Alertas());
        }

        [Fact]
        public void SairEncerraASessao()
        {
            var nav = new Navegador(site).Entra().ClicaLink("Sair");

            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
            // Without a session, the module's pages go back to the login.
            nav.Abre("/Configuracoes/WebForms/EscLocal/ConsEscLocal.aspx");
            // With the session ended, the page redirects back to the login.
            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
        }
    }
}
