/*
 * Drives the school search (ConsEscLocal.aspx) and the school form (CadEscLocal.aspx) through
 * Navegador, then checks each outcome in the database through Site. The three internal helpers are
 * shared with the other test classes. Pesquisa filters by corporate name. NovaEscola logs in,
 * searches and opens include mode with the required fields filled. AbreEscola focuses a school's
 * row and presses a button. Each test uses a school name of its own, which its queries filter on.
 */
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>Schools: search, include, alter, delete, and the CNPJ check on save.</summary>
    [Collection("Site")]
    public class EscLocalTests
    {
        private const string Consulta = "/Configuracoes/WebForms/EscLocal/ConsEscLocal.aspx";
        private readonly Site site;

        public EscLocalTests(Site site)
        {
            this.site = site;
        }

        /// <summary>Searches by corporate name on the search page.</summary>
        internal static Navegador Pesquisa(Navegador nav, string nome)
        {
            // Reopens the search page on every call, so it works from whatever page the browser is
            // on, and returns the same Navegador holding the result grid.
            return nav.Abre(Consulta).Preenche("txtRazaoSocial", nome).Clica("btnPesquisar");
        }

        /// <summary>Searches by the name (the filter kept for the return) and opens a new school with its required fields.</summary>
        internal static Navegador NovaEscola(Site site, string nome)
        {
            // Esfera 4 and year 2025 fill the form's required choices;
            // CampoObrigatorioVazioERecusado blanks the year again to trigger the check.
            return Pesquisa(new Navegador(site).Entra(), nome).Clica("btnIncluir")
                .Preenche("txtNomeRSocial", nome).Preenche("rbEsfera", "4").Preenche("txtAnoLetivoVigente", "2025");
        }

        /// <summary>Searches by name, focuses the school's row and clicks the button (Alterar, Excluir, ...).</summary>
        internal static Navegador AbreEscola(Navegador nav, string nome, string botao)
        {
            Pesquisa(nav, nome);
            // The focused field takes the visible index Linha finds, so the first row containing
            // the name is the one acted on.
            return nav.Preenche("grdConsulta$focused", nav.Linha("grdConsulta", nome)).Clica(botao);
        }

        [Fact]
        public void PesquisaPorNomeEncontraEscolaSemeadaENaoOutra()
        {
            // A partial name finds the seeded ESCOLA ESTADUAL MODELO, and the seeded COLEGIO
            // EXEMPLO LTDA must be absent from the whole page.
            var nav = Pesquisa(new Navegador(site).Entra(), "MODELO");

            Assert.NotNull(nav.Linha("grdConsulta", "ESCOLA ESTADUAL MODELO"));
            Assert.False(nav.Contem("COLEGIO EXEMPLO LTDA"));
        }

        [Fact]
        public void IncluiEscolaEEncontraNaPesquisa()
        {
            // The check digits of this CNPJ hold: with weights 5,4,3,2,9,8,7,6,5,4,3,2 the sum is
            // 214, remainder 5, giving 6; the second pass gives 230, remainder 10, giving 1.
            // Saving then returns to the search page.
            var nav = NovaEscola(site, "ESCOLA INCLUIDA TESTE").Preenche("txtCNPJ", "11.444.777/0001-61").Clica("btnSalvarFechar");

            Assert.Contains("ConsEscLocal.aspx", nav.Url.AbsolutePath);
            Assert.Equal(1, site.Conta("SELECT COUNT(*) FROM PESSOA P JOIN ESCLOCAL E ON E.IDPESSOA = P.IDPESSOA WHERE NOMEPESSOA = @p0", "ESCOLA INCLUIDA TESTE"));
            // A new search by part of the name must show the row with the masked CNPJ.
            Assert.NotNull(Pesquisa(nav, "INCLUIDA TESTE").Linha("grdConsulta", "11.444.777/0001-61"));
        }

        [Fact]
        public void AlteraNomeFantasiaEVeNaNovaPesquisa()
        {
            var nav = NovaEscola(site, "ESCOLA ALTERADA TESTE").Preenche("txtObservacao", "obs um").Clica("btnSalvarFechar");

            // The fantasy name is typed in mixed case, and the grid is expected to list it in
            // upper case.
            AbreEscola(nav, "ESCOLA ALTERADA TESTE", "btnAlterar").Preenche("txtNomeFantasia", "Fantasia Nova").Clica("btnSalvarFechar");

            Assert.NotNull(Pesquisa(nav, "ESCOLA ALTERADA TESTE").Linha("grdConsulta", "FANTASIA NOVA"));
            // The observation shown and posted back by the alteration is kept exactly as typed.
            Assert.Equal("obs um", site.Consulta("SELECT OBSERVACAO FROM PESSOA WHERE NOMEPESSOA = 'ESCOLA ALTERADA TESTE'"));
        }

        [Fact]
        public void ExcluiEscola()
        {
            var nav = NovaEscola(site, "ESCOLA EXCLUIDA TESTE").Clica("btnSalvarFechar");
            Assert.Equal(1, site.Conta("SELECT COUNT(*) FROM PESSOA WHERE NOMEPESSOA = 'ESCOLA EXCLUIDA TESTE'"));

            AbreEscola(nav, "ESCOLA EXCLUIDA TESTE", "btnExcluir");

            // After the deletion nav stays on the search grid, which must already leave the school
            // out; a fresh search is checked as well.
            Assert.Null(nav.Linha("grdConsulta", "ESCOLA EXCLUIDA TESTE"));
            Assert.Equal(0, site.Conta("SELECT COUNT(*) FROM ESCLOCAL E JOIN PESSOA P ON P.IDPESSOA = E.IDPESSOA WHERE NOMEPESSOA = 'ESCOLA EXCLUIDA TESTE'"));
            Assert.Null(Pesquisa(nav, "ESCOLA EXCLUIDA TESTE").Linha("grdConsulta", "ESCOLA EXCLUIDA TESTE"));
        }

        [Fact]
        public void CnpjInvalidoERecusadoENadaEGravado()
        {
            // The first check digit here works out to 8 (weighted sum 102, remainder 3), not 0, so
            // the save is refused and the browser stays on the form.
            var nav = NovaEscola(site, "ESCOLA CNPJ INVALIDO").Preenche("txtCNPJ", "11.222.333/0001-00").Clica("btnSalvarFechar");

            Assert.Contains("CadEscLocal.aspx", nav.Url.AbsolutePath);
            Assert.Contains("O C.N.P.J. Informado é Inválido!", nav.Alertas());
            Assert.Equal(0, site.Conta("SELECT COUNT(*) FROM PESSOA WHERE NOMEPESSOA = 'ESCOLA CNPJ INVALIDO'"));
        }

        [Fact]
        public void CampoObrigatorioVazioERecusado()
        {
            // The year is posted as an empty value.
            var nav = NovaEscola(site, "ESCOLA SEM ANO").Preenche("txtAnoLetivoVigente", "").Clica("btnSalvarFechar");

            Assert.Contains("Ano Letivo Vigente é obrigatório!", nav.Alertas());
            Assert.Equal(0, site.Conta("SELECT COUNT(*) FROM PESSOA WHERE NOMEPESSOA = 'ESCOLA SEM ANO'"));
        }
    }
}
