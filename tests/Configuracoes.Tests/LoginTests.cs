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

            Assert.EndsWith("/Configuracoes/", nav.Url.AbsolutePath);
            Assert.True(nav.Contem("Instituições de Ensino"), nav.Html);
            Assert.True(nav.Contem("Turmas"));
            Assert.True(nav.Contem("Parâmetros do Sistema"));
        }

        [Fact]
        public void LoginDesconhecidoERecusado()
        {
            var nav = new Navegador(site).Abre("/Configuracoes/").Preenche("txtLogin", "ninguem").Clica("btnEntrar");

            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
            Assert.True(nav.Contem("Usuário não encontrado!"));
        }

        [Fact]
        public void SairEncerraASessao()
        {
            var nav = new Navegador(site).Entra().ClicaLink("Sair");

            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
            // Without a session, the module's pages go back to the login.
            nav.Abre("/Configuracoes/WebForms/EscLocal/ConsEscLocal.aspx");
            Assert.Contains("/ControleAcesso/Login/Login.aspx", nav.Url.AbsolutePath);
        }
    }
}
