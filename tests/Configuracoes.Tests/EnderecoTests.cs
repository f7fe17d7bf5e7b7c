/*
 * Exercises a school's address, phone and e-mail pop-ups. Each test creates a school with
 * EscLocalTests.NovaEscola, opens a pop-up with an include or alter button, and fills and saves it
 * inside the frame that Quadro returns. The frame's Navegador shares the school page's HttpClient
 * and cookies, so its save reaches the same server session. The school page then posts
 * btnGeraPostBack to reload its grids. Database assertions come only after the school page's own
 * btnSalvarFechar, and refused entries are checked through the frame's alerts.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>
    /// A school's addresses, phones and e-mails: the pop-ups are opened in the same browser
    /// session, as the page's iframe is, and CadEscLocal is refreshed through its hidden button.
    /// </summary>
    [Collection("Site")]
    public class EnderecoTests
    {
        /// <summary>
        /// Supplied by xUnit through the "Site" collection, whose test classes do not run in
        /// parallel with each other.
        /// </summary>
        private readonly Site site;

        public EnderecoTests(Site site)
        {
            this.site = site;
        }

        /// <summary>Clicks the button that opens a pop-up, fills it in the frame and saves it; returns the frame.</summary>
        private static Navegador PopUp(Navegador cad, string botao, params string[] campos)
        {
            var popUp = cad.Clica(botao).Quadro();
            // Fields come as name/value pairs, and the i + 1 bound skips an odd trailing name, so
            // five items fill two fields.
            for (int i = 0; i + 1 < campos.Length; i += 2)
                popUp.Preenche(campos[i], campos[i + 1]);
            // The frame is returned after its save so callers can read its answer, either the
            // refresh script or the alerts; the school page is not reloaded here.
            return popUp.Clica("btnSalvarFechar");
        }

        [Fact]
        public void EnderecoETelefoneDoEnderecoSaoGravadosComAEscola()
        {
            var cad = EscLocalTests.NovaEscola(site, "ESCOLA COM ENDERECO");
            var popUp = PopUp(cad, "btnIncluirEnd", "ddlMunicipio", "2", "txtLogradouro", "RUA DO TESTE", "txtNumero", "10");
            // A saved address makes the frame answer with the page's refresh callback.
            Assert.Contains("CallBackAtualizaForm", popUp.Html);
            Assert.NotNull(cad.Clica("btnGeraPostBack").Linha("grdEndereco", "RUA DO TESTE"));

            var tel = cad.Clica("btnIncluirTel").Quadro();
            // Reads the value of the option whose text starts with the street, so the test need
            // not know the key the new address was given.
            string endereco = Regex.Match(tel.Html, "<option value=\"([^\"]+)\">RUA DO TESTE").Groups[1].Value;
            tel.Preenche("txtNumero", "(19) 5555-0001").Preenche("ddlEndereco", endereco).Clica("btnSalvarFechar");
            Assert.NotNull(cad.Clica("btnGeraPostBack").Linha("grdTelefone", "(19) 5555-0001"));
            cad.Clica("btnSalvarFechar");

            // Counts a phone only when it points to this very address through IDPESSOAENDERECO,
            // not merely when the school has both.
            Assert.Equal(1, site.Conta(
                "SELECT COUNT(*) FROM PESSOA P JOIN PESSOATELEFONE T ON T.IDPESSOA = P.IDPESSOA " +
                "JOIN PESSOAENDERECO E ON E.IDPESSOA = T.IDPESSOA AND E.IDPESSOAENDERECO = T.IDPESSOAENDERECO " +
                "WHERE P.NOMEPESSOA = 'ESCOLA COM ENDERECO' AND E.LOGRADOURO = 'RUA DO TESTE' AND E.IDMUNICIPIO = 2 AND T.NUMERO = '(19) 5555-0001'"));
            // Alteration mode reloads from the database: the address row must show municipality 2
            // as CAMPINAS, and the phone row must show its address's street.
            EscLocalTests.AbreEscola(cad, "ESCOLA COM ENDERECO", "btnAlterar");
            Assert.NotNull(cad.Linha("grdEndereco", "CAMPINAS"));
            Assert.NotNull(cad.Linha("grdTelefone", "RUA DO TESTE"));

            // The history of the addresses tab lists this school's save only, not another school's.
            var outra = EscLocalTests.NovaEscola(site, "OUTRA ESCOLA COM ENDERECO");
            // A second school saves an address too, which gives the history below another school's
            // entry to leave out.
            PopUp(outra, "btnIncluirEnd", "ddlMunicipio", "2", "txtLogradouro", "RUA DA OUTRA", "txtNumero", "1");
            outra.Clica("btnGeraPostBack").Clica("btnSalvarFechar");
            // Posting the tab control with "1" active brings up the addresses tab, whose
            // btnHistorico opens the history in a frame; ADMINISTRADOR must appear there exactly
            // once.
            var historico = cad.Preenche("ASPxPageControl1$active", "1").Clica("btnHistorico").Quadro();
            Assert.Contains("Func=2", historico.Url.Query);
            Assert.Single(Regex.Matches(historico.Html, "ADMINISTRADOR"));
        }

        [Fact]
        public void EnderecoAlteradoMantemOTipo()
        {
            var cad = EscLocalTests.NovaEscola(site, "ESCOLA TIPO ENDERECO");
            PopUp(cad, "btnIncluirEnd", "ddlTipoEndereco", "3", "ddlMunicipio", "2", "txtLogradouro", "RUA DO TIPO", "txtNumero", "1");
            cad.Clica("btnGeraPostBack").Clica("btnSalvarFechar");

            EscLocalTests.AbreEscola(cad, "ESCOLA TIPO ENDERECO", "btnAlterar");
            // The row's visible index goes into grdEndereco$sel before btnAlterarEnd, so the
            // pop-up opens on that address.
            PopUp(cad.Preenche("grdEndereco$sel", cad.Linha("grdEndereco", "RUA DO TIPO")), "btnAlterarEnd", "txtNumero", "2");
            cad.Clica("btnGeraPostBack").Clica("btnSalvarFechar");

            // TIPO and NUMERO are joined by || with a space, so "3 2" means the new number kept
            // type 3.
            Assert.Equal("3 2", site.Consulta("SELECT E.TIPO || ' ' || E.NUMERO FROM PESSOAENDERECO E JOIN PESSOA P ON P.IDPESSOA = E.IDPESSOA WHERE P.NOMEPESSOA = 'ESCOLA TIPO ENDERECO'"));
        }

        [Fact]
        public void EmailExcluidoDaEscolaSomeAoSalvar()
        {
            var cad = EscLocalTests.NovaEscola(site, "ESCOLA COM EMAIL");
            PopUp(cad, "btnIncluirEndElet", "ddlTipo", "1", "txtEndereco", "secretaria@escola.test");
            cad.Clica("btnGeraPostBack").Clica("btnSalvarFechar");
            const string emails = "SELECT COUNT(*) FROM PESSOAENDERECOELETRONICO X JOIN PESSOA P ON P.IDPESSOA = X.IDPESSOA WHERE P.NOMEPESSOA = 'ESCOLA COM EMAIL'";
            Assert.Equal(1, site.Conta(emails));

            EscLocalTests.AbreEscola(cad, "ESCOLA COM EMAIL", "btnAlterar");
            // The row leaves the page at once, but the database count is checked again only after
            // the school is saved.
            cad.Preenche("grdEnderecoEletronico$sel", cad.Linha("grdEnderecoEletronico", "secretaria@escola.test")).Clica("btnExcluirEndElet");
            Assert.Null(cad.Linha("grdEnderecoEletronico", "secretaria@escola.test"));
            cad.Clica("btnSalvarFechar");

            Assert.Equal(0, site.Conta(emails));
        }

        [Fact]
        public void EnderecoSemMunicipioERecusado()
        {
            var cad = EscLocalTests.NovaEscola(site, "ESCOLA SEM MUNICIPIO");
            // With no municipality the frame must alert and must not hide the pop-up, and nothing
            // may reach the school's grid.
            var popUp = PopUp(cad, "btnIncluirEnd", "txtLogradouro", "RUA SEM CIDADE");

            Assert.Contains("Município é obrigatório!", popUp.Alertas());
            Assert.DoesNotContain("popUp.Hide()", popUp.Html);
            Assert.Null(cad.Clica("btnGeraPostBack").Linha("grdEndereco", "RUA SEM CIDADE"));
        }

        [Fact]
        public void EmailInvalidoERecusado()
        {
            var cad = EscLocalTests.NovaEscola(site, "ESCOLA EMAIL INVALIDO");
            // An address with no @ is refused in the frame and is not listed after the reload.
            var popUp = PopUp(cad, "btnIncluirEndElet", "ddlTipo", "1", "txtEndereco", "sem-arroba.test");

            Assert.Contains("E-mail informado é inválido!", popUp.Alertas());
            Assert.Null(cad.Clica("btnGeraPostBack").Linha("grdEnderecoEletronico", "sem-arroba.test"));
        }
    }
}
