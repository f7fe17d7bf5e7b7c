/*
 * Tests the card pre-registration confirmation page. Each test inserts a PRECADASTRO row directly,
 * opens it by protocol through Exibe, and checks both configuracoes.db and prodata.db, the
 * separate database that receives the exported USERS row. Confirming a pending row should
 * uppercase the name with single spaces, set STATUS 1 and DATAATIVACAO, and insert the user whose
 * code the alert reports. An invalid CPF and a failed export must leave both databases unchanged;
 * a temporary SQLite trigger in prodata.db makes the card system refuse one holder's row.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>Card pre-registration confirmation: ConfirmPreCadastro and the export to the card system (prodata.db).</summary>
    [Collection("Site")]
    public class PreCadastroTests
    {
        private const string Pagina = "/Configuracoes/WebForms/Cartao/ConfirmPreCadastro.aspx";
        private readonly Site site;

        public PreCadastroTests(Site site) { this.site = site; }

        // A pre-registration as the public site leaves it (municipality 2 = CAMPINAS/SP); returns its protocol.
        private long NovoPreCadastro(int status, string cpf)
        {
            // One above the current maximum, or 1 on an empty table, so each call gets a fresh
            // protocol in the shared database.
            long id = site.Conta("SELECT COALESCE(MAX(IDPRECADASTRO), 0) + 1 FROM PRECADASTRO");
            // The name is lowercase with a double space and the CPF is bare digits, so the tests
            // can see the normalisation that confirmation applies.
            site.Consulta("INSERT INTO PRECADASTRO (IDPRECADASTRO, STATUS, NOME, SEXO, DATANASCIMENTO, NOMEMAE, RGNUMERO, RGORGAO, RGUF, CPF, " +
                "IDMUNICIPIO, LOGRADOURO, NUMERO, BAIRRO, CEP, FONE1, EMAIL) VALUES (@p0, @p1, 'maria  da silva', 'F', '1990-05-20', " +
                "'ANA DA SILVA', '123456', 1, 'SP', @p2, 2, 'RUA DAS FLORES', '10', 'CENTRO', '13010-000', '(19) 3333-4444', 'maria@exemplo.com.br')",
                id, status, cpf);
            return id;
        }

        private object Prodata(string sql, params object[] valores)
        {
            // Runs SQL on the card system's database file, which sits in the same data folder.
            return site.ConsultaEm("prodata.db", sql, valores);
        }

        private Navegador Exibe(long protocolo)
        {
            // Logs in, types the protocol and presses Exibir, returning the browser on the
            // displayed record.
            return new Navegador(site).Entra().Abre(Pagina).Preenche("txtProtocolo", protocolo.ToString()).Clica("btnExibir");
        }

        [Fact]
        public void ConfirmaPendenteMarcaAtivadoEExporta()
        {
            long id = NovoPreCadastro(0, "52998224725");
            var n = Exibe(id);
            // Before confirmation the name is shown uppercased but keeps its double space, and the
            // CPF is formatted with dots and a dash.
            Assert.Contains("MARIA  DA SILVA", n.Html);
            Assert.Contains("529.982.247-25", n.Html);

            n.Clica("btnConfirmar");
            // The user code is taken from the alert text; if it is missing, the assertion message
            // shows the alerts that did arrive.
            var codigo = Regex.Match(n.Alertas(), @"código de usuário: (\d+)");
            Assert.True(codigo.Success, n.Alertas());
            // After confirmation the form is cleared, so even the normalised name no longer
            // appears.
            Assert.DoesNotContain("MARIA DA SILVA", n.Html);
            Assert.Equal(1, site.Conta("SELECT COUNT(*) FROM PRECADASTRO WHERE IDPRECADASTRO = @p0 AND STATUS = 1 AND DATAATIVACAO IS NOT NULL", id));
            Assert.Equal("MARIA DA SILVA", site.Consulta("SELECT NOME FROM PRECADASTRO WHERE IDPRECADASTRO = @p0", id));
            // The export maps municipality 2 to city and state, writes SSP as the issuer for
            // RGORGAO 1, and keeps only the digits of the phone, so '(19) 3333-4444' becomes
            // 1933334444.
            Assert.Equal("MARIA DA SILVA|52998224725|CAMPINAS|SP|SSP|1933334444",
                Prodata("SELECT USR_NAME || '|' || USR_CPF || '|' || USR_CITY || '|' || USR_STATE || '|' || USR_RGISSUER || '|' || USR_PHONE1 " +
                        "FROM USERS WHERE USR_ID = @p0", long.Parse(codigo.Groups[1].Value)));
        }

        [Fact]
        public void CpfInvalidoERecusadoSemGravar()
        {
            long id = NovoPreCadastro(0, "52998224725");
            // Counting USERS first lets the test show that nothing was exported without assuming
            // the table's size.
            long usuarios = Convert.ToInt64(Prodata("SELECT COUNT(*) FROM USERS"));
            // 529.982.247-26 differs from the valid stored CPF only in its last check digit.
            var n = Exibe(id).Preenche("txtCPF", "529.982.247-26").Clica("btnConfirmar");
            Assert.Contains("C.P.F. Informado é Inválido", n.Alertas());
            // The record stays pending with its original CPF, so the rejected value was never
            // written.
            Assert.Equal(1, site.Conta("SELECT COUNT(*) FROM PRECADASTRO WHERE IDPRECADASTRO = @p0 AND STATUS = 0 AND DATAATIVACAO IS NULL AND CPF = '52998224725'", id));
            Assert.Equal(usuarios, Convert.ToInt64(Prodata("SELECT COUNT(*) FROM USERS")));
        }

        [Fact]
        public void ProtocoloJaAtivadoDaAMensagem()
        {
            var n = Exibe(NovoPreCadastro(1, "52998224725"));
            Assert.Contains("já foi ativado", n.Alertas());
            // For an already activated protocol only the message is shown; the address is not
            // displayed.
            Assert.DoesNotContain("RUA DAS FLORES", n.Html);
        }

        [Fact]
        public void FalhaNaExportacaoDesfazAGravacaoLocal()
        {
            // The card system refuses this holder's row (CPF 111.444.777-35).
            Prodata("CREATE TRIGGER RECUSA_TESTE BEFORE INSERT ON USERS WHEN NEW.USR_CPF = '11144477735' " +
                    "BEGIN SELECT RAISE(ABORT, 'Cadastro recusado pelo sistema de cartões'); END");
            // The trigger lives in the shared prodata.db, so the finally block drops it even when
            // an assertion fails and keeps it out of later tests.
            try
            {
                long id = NovoPreCadastro(0, "11144477735");
                var n = Exibe(id).Clica("btnConfirmar");
                Assert.Contains("Cadastro recusado pelo sistema de cartões", n.Alertas());
                // Status, activation date and the unnormalised name all remain, which shows the
                // local update was undone when the export raised the error.
                Assert.Equal(1, site.Conta("SELECT COUNT(*) FROM PRECADASTRO WHERE IDPRECADASTRO = @p0 AND STATUS = 0 AND DATAATIVACAO IS NULL", id));
                Assert.Equal("maria  da silva", site.Consulta("SELECT NOME FROM PRECADASTRO WHERE IDPRECADASTRO = @p0", id));
                Assert.Equal(0L, Convert.ToInt64(Prodata("SELECT COUNT(*) FROM USERS WHERE USR_CPF = '11144477735'")));
            }
            finally
            {
                Prodata("DROP TRIGGER RECUSA_TESTE");
            }
        }
    }
}
