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

        private static readonly string[] Usuario = {
            "CD_ID", "USR_NAME", "USR_BIRTHDATE", "USR_SEX", "USR_MOTHERNAME", "USR_FATHERNAME", "USR_RG", "USR_RGUF", "USR_RGISSUER",
            "USR_CPF", "USR_STATE", "USR_CITY", "USR_ADDRESS", "USR_NUMBER", "USR_DISTRICT", "USR_ZIPCODE", "USR_COMPLEMENT",
            "USR_PHONE1", "USR_PHONE2", "USR_EMAIL", "USR_UPDATEDBY", "USR_UPDATED" };

        /// <summary>
        /// Exports the holder to the card system (table USERS) on its connection and transaction: a new user, or
        /// the user usrId when given. Returns the user code, or the error's text when the export fails.
        /// </summary>
        public static string AtivarPreCadastro(string nome, DateTime dataNascimento, string sexo, string nomeMae, string nomePai,
            string rgNumero, string rgUF, string rgOrgao, string cpf, string uf, string municipio, string logradouro, string numero,
            string bairro, string cep, string complemento, string fone1, string fone2, string email, decimal? usrId, decimal cdId,
            string usuario, OracleConnection conn, OracleTransaction tran)
        {
            object[] valores = { cdId, nome, dataNascimento, sexo, nomeMae, nomePai, rgNumero, rgUF, rgOrgao, cpf, uf, municipio,
                logradouro, numero, bairro, cep, complemento, fone1, fone2, email, usuario, DateTime.Now };
            try
            {
                using (OracleCommand cmd = new OracleCommand("SELECT COALESCE(MAX(USR_ID), 0) + 1 FROM USERS", conn, tran))
                {
                    decimal id = usrId ?? Convert.ToDecimal(cmd.ExecuteScalar());
                    cmd.CommandText = usrId == null
                        ? "INSERT INTO USERS (USR_ID, " + string.Join(", ", Usuario) + ") VALUES (:USR_ID, :" + string.Join(", :", Usuario) + ")"
                        : "UPDATE USERS SET " + string.Join(", ", Array.ConvertAll(Usuario, c => c + " = :" + c)) + " WHERE USR_ID = :USR_ID";
                    cmd.Parameters.AddWithValue("USR_ID", id);
                    for (int i = 0; i < Usuario.Length; i++)
                        cmd.Parameters.AddWithValue(Usuario[i], valores[i]);
                    return cmd.ExecuteNonQuery() == 1 ? id.ToString() : "Usuário " + id + " não encontrado no sistema de cartões!";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
