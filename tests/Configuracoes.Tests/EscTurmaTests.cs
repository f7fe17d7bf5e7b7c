/*
 * Creates and alters classes for seeded school 1 through ConsEscTurma and CadEscTurma. It checks
 * the period checkboxes on the page and the ESCTURMAHOR columns in the database. NovaTurma reaches
 * include mode and then posts back level and series, in that order. The tests then apply timetable
 * templates or tick boxes with Marca. Class codes are typed in lower case and read back in upper
 * case.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>Classes: ConsEscTurma and CadEscTurma with the seeded school 1, series 1º ANO (no weekends).</summary>
    [Collection("Site")]
    public class EscTurmaTests
    {
        private const string Consulta = "/Configuracoes/WebForms/EscTurma/ConsEscTurma.aspx";
        /// <summary>
        /// Listed alphabetically to match the sorted output of Marcados, not in weekday order.
        /// </summary>
        private static readonly string[] Vespertino = { "QUA_VES", "QUI_VES", "SEG_VES", "SEX_VES", "TER_VES" };
        private static readonly string[] Matutino = { "QUA_MAT", "QUI_MAT", "SEG_MAT", "SEX_MAT", "TER_MAT" };
        private readonly Site site;

        public EscTurmaTests(Site site) { this.site = site; }

        // Ticked period boxes, as "SEG_MAT", sorted.
        private static string[] Marcados(Navegador n)
        {
            // Only ticked boxes are in Campos because LeFormulario drops unticked ones; a name
            // ending in "$chkSEG_MAT" yields "SEG_MAT".
            return n.Campos.Keys.Select(k => Regex.Match(k, @"\$chk(\w{3}_\w{3})$")).Where(m => m.Success)
                .Select(m => m.Groups[1].Value).OrderBy(s => s).ToArray();
        }

        // Include mode for school 1 from the search page, level 1 and series 1º ANO - REGULAR - MATUTINO chosen.
        private Navegador NovaTurma()
        {
            var n = new Navegador(site).Entra().Abre(Consulta);
            n.Preenche("ddlLocal", "1").Clica("btnIncluir");
            Assert.Contains("Incluir Turmas", n.Html);
            n.Preenche("ddlNivelEnsino", "1").PostBack("ddlNivelEnsino");
            return n.Preenche("ddlSerie", "1;1;1;1").PostBack("ddlSerie");
        }

        [Fact]
        public void IncluiComTemplatePesquisaEAltera()
        {
            // Template 2 ticks the five afternoon periods.
            var n = NovaTurma().Preenche("txtCodTurma", "2b").Preenche("ddlTemplate", "2").Clica("btnAplicar");
            Assert.Contains("aplicados", n.Alertas());
            Assert.Equal(Vespertino, Marcados(n));
            n.Clica("btnSalvarFechar");
            long id = site.Conta("SELECT IDTURMA FROM ESCTURMA WHERE CODTURMA = '2B' AND IDLOCAL = 1 AND IDSERIE = 1");
            // The five afternoon columns must sum to 5, as they do when each holds 1.
            Assert.Equal(5, site.Conta("SELECT SEG_VES + TER_VES + QUA_VES + QUI_VES + SEX_VES FROM ESCTURMAHOR WHERE IDTURMA = @p0", id));
            // Back on the search, the grid row keyed by the new id is the focused one.
            Assert.Matches("data-key=\"" + id + "\"[^>]*class=\"dxgvFocused\"", n.Html);

            n.Preenche("txtCodTurma", "2B").Clica("btnPesquisar");
            Assert.Contains(">2B<", n.Html);
            Assert.DoesNotContain(">1A<", n.Html);
            n.Clica("btnAlterar");
            Assert.Contains("Alterar Turmas", n.Html);
            Assert.Equal("2B", n.Campos.First(c => c.Key.EndsWith("$txtCodTurma")).Value);
            Assert.Equal(Vespertino, Marcados(n));

            // Unticking removes SEG_VES from the post and ticking posts SEG_MAT as "on"; TER_VES
            // must stay as it was.
            n.Preenche("txtCodTurma", "2c").Marca("chkSEG_VES", false).Marca("chkSEG_MAT", true).Clica("btnSalvarFechar");
            Assert.Equal("2C", site.Consulta("SELECT CODTURMA FROM ESCTURMA WHERE IDTURMA = @p0", id));
            Assert.Equal(1, site.Conta("SELECT SEG_MAT FROM ESCTURMAHOR WHERE IDTURMA = @p0", id));
            Assert.Equal(0, site.Conta("SELECT SEG_VES FROM ESCTURMAHOR WHERE IDTURMA = @p0", id));
            Assert.Equal(1, site.Conta("SELECT TER_VES FROM ESCTURMAHOR WHERE IDTURMA = @p0", id));
        }

        [Fact]
        public void AlteraTurmaSemHorarioGravaOHorario()
        {
            var n = NovaTurma().Preenche("txtCodTurma", "3s").Clica("btnSalvarFechar");
            long id = site.Conta("SELECT IDTURMA FROM ESCTURMA WHERE CODTURMA = '3S' AND IDLOCAL = 1");
            // The timetable row is deleted directly, so the alteration has to create it instead of
            // updating it.
            site.Consulta("DELETE FROM ESCTURMAHOR WHERE IDTURMA = @p0", id);

            n.Preenche("txtCodTurma", "3S").Clica("btnPesquisar").Clica("btnAlterar");
            n.Marca("chkSEG_NOT", true).Clica("btnSalvarFechar");
            Assert.Equal(1, site.Conta("SELECT SEG_NOT FROM ESCTURMAHOR WHERE IDTURMA = @p0", id));
        }

        [Fact]
        public void TemplateComSabadoEmSerieSemSabadoERecusado()
        {
            var n = NovaTurma().Preenche("ddlTemplate", "1").Clica("btnAplicar");
            Assert.Equal(Matutino, Marcados(n));
            // Template 3 brings Saturday, which this series refuses, so the morning boxes from
            // template 1 must stay ticked.
            n.Preenche("ddlTemplate", "3").Clica("btnAplicar");
            Assert.Contains("Sábado não está permitido", n.Alertas());
            Assert.Equal(Matutino, Marcados(n));
        }
    }
}
