using System;
using System.Data.OracleClient;
using Utils.Classes;

namespace Configuracoes.Classes.PreCadastro
{
    /// <summary>Card pre-registrations made on the site (table PRECADASTRO). STATUS: 0 pending, 1 activated, 2 superseded.</summary>
    public class PRECADASTRO
    {
        private static readonly string[] Confirmacao = {
            "NOME", "SEXO", "DATANASCIMENTO", "NOMEMAE", "NOMEPAI", "RGNUMERO", "RGORGAO", "RGUF", "CPF", "IDMUNICIPIO",
            "LOGRADOURO", "NUMERO", "BAIRRO", "COMPLEMENTO", "CEP", "FONE1", "FONE2", "EMAIL", "IDUSUARIOCADASTRO",
            "STATUS", "DATAATIVACAO" };

        /// <summary>The pre-registration with this protocol number (no row when there is none).</summary>
        public DsPRECADASTRO.PRECADASTRODataTable getPreCadastro(string idPreCadastro)
        {
            return new AcessoDados("SELECT * FROM PRECADASTRO")
                .Filtro("IDPRECADASTRO = :IDPRECADASTRO", idPreCadastro)
                .Preencher(new DsPRECADASTRO.PRECADASTRODataTable(), null, "IDPRECADASTRO");
        }

        /// <summary>LiberaCartao: saves the confirmed data and marks the row activated (STATUS 1, DATAATIVACAO now).</summary>
        public void Gravar(DsPRECADASTRO.PRECADASTRORow row, AcoesPagina acao, OracleConnection conn, OracleTransaction tran)
        {
            if (acao != AcoesPagina.LiberaCartao)
                throw new ArgumentException("Ação não suportada para o pré-cadastro: " + acao);
            row.STATUS = 1;
            row.DATAATIVACAO = DateTime.Now;
            AcessoDados.Atualizar("PRECADASTRO", "IDPRECADASTRO", row, conn, tran, Confirmacao);
        }

        /// <summary>
        /// Exports the holder to the card system and returns the card-system user code, or an error message.
        /// The export is not available yet, so it always returns the message.
        /// </summary>
        public static string AtivarPreCadastro(string nome, DateTime dataNascimento, string sexo, string nomeMae, string nomePai,
            string rgNumero, string rgUF, string rgOrgao, string cpf, string uf, string municipio, string logradouro, string numero,
            string bairro, string cep, string complemento, string fone1, string fone2, string email, decimal? usrId, decimal cdId,
            string usuario, OracleConnection conn, OracleTransaction tran)
        {
            return "A exportação para o sistema de cartões ainda não está disponível.";
        }
    }
}
