/*
 * Relates the seeded external user 2 to school 1 and checks ESCLOCALUSUARIO after each save. The
 * relation is then inactivated through the grid's edit row and finally removed. AbreUsuarios
 * reopens the relation page from the search each time, so every phase starts from what the
 * previous save wrote. Rows are located by data-key rather than by text.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>Users related to a school: the seeded external user 2 and school 1.</summary>
    [Collection("Site")]
    public class EscLocalUsuarioTests
    {
        private const string Chave = "12"; // KEYFIELD = IDLOCAL + IDUSUARIO
        private readonly Site site;

        public EscLocalUsuarioTests(Site site) { this.site = site; }

        // Visible index of the grid row with that key ("" when absent).
        private static string Linha(Navegador n, string chave)
        {
            // The quote after the key makes the match exact, so key "1" does not match a row keyed
            // "12".
            return Regex.Match(n.Html, "data-index=\"(\\d+)\" data-key=\"" + chave + "\"").Groups[1].Value;
        }

        // From the school search: focus school 1 and press Relacionar Usuários.
        private static Navegador AbreUsuarios(Navegador n)
        {
            n.Abre("/Configuracoes/WebForms/EscLocal/ConsEscLocal.aspx").Clica("btnPesquisar");
            n.Preenche("grdConsulta$focused", Linha(n, "1")).Clica("btnRelUsuario");
            Assert.Contains("Relacionar Usuários", n.Html);
            return n;
        }

        private long Conta(string condicao)
        {
            // condicao is appended as written and starts with " AND"; an empty condition counts
            // the pair in any situation.
            return site.Conta("SELECT COUNT(*) FROM ESCLOCALUSUARIO WHERE IDLOCAL = 1 AND IDUSUARIO = 2" + condicao);
        }

        [Fact]
        public void RelacionaInativaERemoveUsuario()
        {
            var n = AbreUsuarios(new Navegador(site).Entra());
            n.Preenche("ddlUsuario", "2").Clica("btnAddUsuario");
            Assert.NotEqual("", Linha(n, Chave));
            Assert.Contains("USUARIO EXTERNO", n.Html);
            // A second add of the same user must be refused with an alert.
            n.Preenche("ddlUsuario", "2").Clica("btnAddUsuario");
            Assert.Contains("Usuário já Relacionado", n.Alertas());
            n.Clica("btnSalvarFechar");
            Assert.Equal(1, Conta(" AND SITUACAO = 1"));

            // "edit:" plus the row index opens that row's editor, and "update" posts the edited
            // SITUACAO, the same way the grid's own postbacks do.
            AbreUsuarios(n).PostBack("grdItem", "edit:" + Linha(n, Chave));
            n.Preenche("grdItem$edit$SITUACAO", "0").PostBack("grdItem", "update");
            n.Clica("btnSalvarFechar");
            Assert.Equal(1, Conta(" AND SITUACAO = 0"));

            AbreUsuarios(n);
            // Some cell of the row keyed 12, before its </tr>, must read Inativo.
            Assert.Matches("data-key=\"" + Chave + "\"(?:(?!</tr>).)*>Inativo</td>", n.Html);
            n.Preenche("grdItem$sel", Linha(n, Chave)).Clica("btnExcluir");
            Assert.Equal("", Linha(n, Chave));
            n.Clica("btnSalvarFechar");
            Assert.Equal(0, Conta(""));
        }
    }
}
