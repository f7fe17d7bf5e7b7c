/*
 * Reads and writes a person's addresses. The query uses LEFT JOINs to PAIS and MUNICIPIO, so an
 * address without a country or municipality still appears, with null names. All writes run on the
 * caller's connection and transaction. IncluirPessoaEndereco takes a fresh key from NovaChave and
 * binds its arguments to Colunas by position.
 */
using System;
using System.Data.OracleClient;
using Utils.Classes;

namespace Configuracoes.Classes.PessoaEndereco
{
    /// <summary>Addresses of a person (table PESSOAENDERECO).</summary>
    public class PESSOAENDERECO
    {
        /// <summary>
        /// The order here must match the valores array in IncluirPessoaEndereco index by index; the
        /// SELECT also expands it.
        /// </summary>
        private static readonly string[] Colunas = { "IDPESSOA", "IDPESSOAENDERECO", "IDPAIS", "UF", "IDMUNICIPIO", "LOGRADOURO", "NUMERO",
            "BAIRRO", "COMPLEMENTO", "CEP", "SITUACAO", "PRINCIPAL", "TIPO" };

        /// <summary>The person's addresses with country, municipality and type names, the main one first.</summary>
        public DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable getPessoaEnderecoByIdPessoa(decimal idPessoa)
        {
            // Joining with ", E." prefixes every column, giving "E.IDPESSOA, E.IDPESSOAENDERECO,
            // ...". DESCTIPO shows any TIPO other than 1 or 2, null included, as
            // 'Correspondência'.
            return new AcessoDados(
                "SELECT E." + string.Join(", E.", Colunas) + ", PA.NOME AS NOMEPAIS, M.NOME AS NOMEMUNICIPIO, " +
                "CASE E.TIPO WHEN 1 THEN 'Residencial' WHEN 2 THEN 'Comercial' ELSE 'Correspondência' END AS DESCTIPO " +
                "FROM PESSOAENDERECO E LEFT JOIN PAIS PA ON PA.IDPAIS = E.IDPAIS LEFT JOIN MUNICIPIO M ON M.IDMUNICIPIO = E.IDMUNICIPIO")
                .Filtro("E.IDPESSOA = :IDPESSOA", idPessoa.ToString())
                .Preencher(new DsPESSOAENDERECO.PESSOAENDERECO_CONSULTADataTable(), null, "E.PRINCIPAL DESC, E.IDPESSOAENDERECO");
        }

        /// <summary>Writes the table's modified and deleted rows on the caller's transaction.</summary>
        public void AtualizarPessoaEndereco(DsPESSOAENDERECO.PESSOAENDERECODataTable tabela, OracleConnection conn, OracleTransaction t)
        {
            Utilitarios.Gravar(tabela, conn, t);
        }

        /// <summary>Inserts an address with a new key (MAX + 1; idPessoaEndereco, the key in memory, is not used) and returns it.</summary>
        public decimal IncluirPessoaEndereco(decimal idPessoa, decimal idPessoaEndereco, decimal idPais, string uf, decimal idMunicipio,
            string logradouro, string numero, string bairro, string complemento, string cep, decimal situacao, decimal principal,
            decimal tipo, OracleConnection conn, OracleTransaction t)
        {
            // The key is read on the same transaction, so it counts addresses inserted earlier in
            // it: MAX 40 with a sequence of 42 gives 43.
            decimal id = AcessoDados.NovaChave("PESSOAENDERECO", "IDPESSOAENDERECO", conn, t);
            object[] valores = { idPessoa, id, idPais, uf, idMunicipio, logradouro, numero, bairro, complemento, cep, situacao, principal, tipo };
            using (OracleCommand cmd = new OracleCommand("INSERT INTO PESSOAENDERECO (" + string.Join(", ", Colunas) + ") VALUES (:" + string.Join(", :", Colunas) + ")", conn, t))
            {
                // The loop depends on Colunas and valores both having 13 entries. Each parameter
                // name equals the column name after the colon.
                for (int i = 0; i < Colunas.Length; i++)
                    cmd.Parameters.AddWithValue(Colunas[i], valores[i]);
                cmd.ExecuteNonQuery();
            }
            // The database key is returned, not the in-memory idPessoaEndereco passed in.
            return id;
        }
    }
}
