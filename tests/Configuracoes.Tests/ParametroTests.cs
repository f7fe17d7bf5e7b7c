/*
 * Drives the CadParametro page through Navegador against the shared Site fixture, and checks the
 * results directly in the PARAMETRO table of configuracoes.db. Each test logs in, fills fields by
 * control id and clicks btnSalvarFechar. It then reads back either the stored value through Valor
 * or the redisplayed form through Campo. The database is shared by the whole Site collection, so
 * the tests use generated or distinct values and compare state before and after rather than assume
 * an empty table.
 */
using System;
using System.Linq;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>System parameters: CadParametro loads and saves the company's VTMANAGER/VT rows.</summary>
    [Collection("Site")]
    public class ParametroTests
    {
        private const string Pagina = "/Configuracoes/WebForms/Parametro/CadParametro.aspx";
        private readonly Site site;

        public ParametroTests(Site site) { this.site = site; }

        /// <summary>
        /// Finds a posted form field by its WebForms server id: the rendered name is a
        /// naming-container path ending in "$" plus the id, so the suffix match works whatever the
        /// prefix is; First throws, failing the test, when no field matches.
        /// </summary>
        private static string Campo(Navegador n, string id)
        {
            return n.Campos.First(c => c.Key.EndsWith("$" + id)).Value;
        }

        private string Valor(string nome)
        {
            // Reads one parameter of company 1 in the VT/VTMANAGER group; the as cast yields null
            // both when no row exists and when the value is not text.
            return site.Consulta("SELECT VALORPARAMETRO FROM PARAMETRO WHERE IDEMPRESA = 1 AND SIGLA = 'VT' AND GRUPOPARAMETRO = 'VTMANAGER' AND NOMEPARAMETRO = @p0", nome) as string;
        }

        // Every stored parameter as "id nome=valor", in key order.
        private string[] Linhas()
        {
            // IFNULL turns a null value into an empty string so that no row drops out of
            // group_concat; the joined text is then split back into one entry per row.
            return ((string)site.Consulta("SELECT group_concat(L, '|') FROM (SELECT IDPARAMETRO || ' ' || NOMEPARAMETRO || '=' || " +
                "IFNULL(VALORPARAMETRO, '') AS L FROM PARAMETRO ORDER BY IDPARAMETRO)")).Split('|');
        }

        [Fact]
        public void SalvaPadroesEEmailEReabreMostrando()
        {
            // The random eight-character prefix makes the address unique per run, so the reopened
            // form can show it only if this save stored it.
            string remetente = "vt" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@exemplo.com.br";
            var n = new Navegador(site).Entra().Abre(Pagina);
            Assert.Contains("Parâmetros do Sistema", n.Html);
            n.Preenche("ddlPais", "2").Preenche("ddlUF", "RJ").Preenche("txtEmailRemetente", remetente).Clica("btnSalvarFechar");
            // Save-and-close redirects to the module's home page, so landing there shows the save
            // completed.
            Assert.EndsWith("/Configuracoes/Default.aspx", n.Url.AbsolutePath);
            Assert.Equal("2", Valor("PAISPADRAO"));
            Assert.Equal("RJ", Valor("UFPADRAO"));

            // Reopening the page proves the form is filled from the stored rows and not from the
            // earlier post.
            n.Abre(Pagina);
            Assert.Equal("2", Campo(n, "ddlPais"));
            Assert.Equal("RJ", Campo(n, "ddlUF"));
            Assert.Equal(remetente, Campo(n, "txtEmailRemetente"));
        }

        [Fact]
        public void SenhaEmBrancoMantemASenhaGravada()
        {
            var n = new Navegador(site).Entra().Abre(Pagina);
            n.Preenche("txtEmailSenhaAut", "s3nh@Guardada").Clica("btnSalvarFechar");
            Assert.Equal("s3nh@Guardada", Valor("EMAILSENHAAUT"));

            n.Abre(Pagina);
            // The stored password must not appear anywhere in the page, and its box comes back
            // empty.
            Assert.DoesNotContain("s3nh@Guardada", n.Html);
            Assert.Equal("", Campo(n, "txtEmailSenhaAut"));
            // Saving again with the password box empty must leave EMAILSENHAAUT unchanged while
            // the other fields are still written.
            n.Preenche("txtEmailNomeRemetente", "Central VT").Clica("btnSalvarFechar");
            Assert.Equal("s3nh@Guardada", Valor("EMAILSENHAAUT"));
            Assert.Equal("Central VT", Valor("EMAILNOMEREMETENTE"));
        }

        [Fact]
        public void EdicaoMostraOsValoresEGuardaOParametroSemCampo()
        {
            // Adds a parameter that has no field on the form, using the next free IDPARAMETRO; the
            // save must neither delete nor blank it.
            site.Consulta("INSERT INTO PARAMETRO (IDPARAMETRO, IDEMPRESA, SIGLA, GRUPOPARAMETRO, NOMEPARAMETRO, VALORPARAMETRO, ANO) " +
                "SELECT MAX(IDPARAMETRO) + 1, 1, 'VT', 'VTMANAGER', 'LISTACODPDVPARCEIRO', '7;8', 2024 FROM PARAMETRO");
            var n = new Navegador(site).Entra().Abre(Pagina + "?acao=8");
            // The Bradesco sequence box must show whatever REMESSASEQUENCIA currently holds.
            Assert.Equal(Valor("REMESSASEQUENCIA"), Campo(n, "txtRemessaSequenciaBradesco"));

            n.Preenche("txtEmailCopia", "copia@exemplo.com.br").Clica("btnSalvarFechar");
            Assert.EndsWith("/Configuracoes/Default.aspx", n.Url.AbsolutePath);
            Assert.Equal("copia@exemplo.com.br", Valor("EMAILCOPIA"));
            Assert.Equal("7;8", Valor("LISTACODPDVPARCEIRO"));
        }

        [Fact]
        public void NovaSessaoAlteraSoALinhaMudada()
        {
            new Navegador(site).Entra().Abre(Pagina).Preenche("txtEmailSMTP", "smtp1.exemplo.com.br").Clica("btnSalvarFechar");
            var antes = Linhas();

            new Navegador(site).Entra().Abre(Pagina).Preenche("txtEmailSMTP", "smtp2.exemplo.com.br").Clica("btnSalvarFechar");
            var depois = Linhas();

            // An equal row count shows the second save neither added nor removed rows; Zip then
            // pairs the rows by position in key order.
            Assert.Equal(antes.Length, depois.Length);
            var mudadas = antes.Zip(depois, (a, d) => a == d ? null : a + " -> " + d).Where(x => x != null).ToList();
            Assert.Single(mudadas);
            // \d+ accepts whatever id the row has; a save that rewrote every row under new ids
            // would change every line and fail Assert.Single.
            Assert.Matches(@"^\d+ EMAILSMTP=smtp1\.exemplo\.com\.br -> \d+ EMAILSMTP=smtp2\.exemplo\.com\.br$", mudadas[0]);
        }
    }
}
