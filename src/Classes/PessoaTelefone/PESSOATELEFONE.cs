using System.Data.OracleClient;
using Utils.Classes;

namespace Configuracoes.Classes.PessoaTelefone
{
    /// <summary>Telephones of a person (table PESSOATELEFONE), optionally tied to one of its addresses.</summary>
    public class PESSOATELEFONE
    {
        /// <summary>The person's telephones with the text of the address each one belongs to (street, number - municipality, as the pop-up shows it).</summary>
        public DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable getPessoaTelefoneByIDPessoa(string idPessoa)
        {
            return new AcessoDados(
                "SELECT T.IDPESSOA, T.IDPESSOATELEFONE, T.IDPESSOAENDERECO, T.NUMERO, T.SITUACAO, " +
                "CASE T.SITUACAO WHEN 1 THEN 'Ativo' ELSE 'Inativo' END AS DESCSITUACAO, " +
                "E.LOGRADOURO || COALESCE(', ' || E.NUMERO, '') || ' - ' || M.NOME AS LOGRADOURO FROM PESSOATELEFONE T " +
                "LEFT JOIN PESSOAENDERECO E ON E.IDPESSOA = T.IDPESSOA AND E.IDPESSOAENDERECO = T.IDPESSOAENDERECO " +
                "LEFT JOIN MUNICIPIO M ON M.IDMUNICIPIO = E.IDMUNICIPIO")
                .Filtro("T.IDPESSOA = :IDPESSOA", idPessoa)
                .Preencher(new DsPESSOATELEFONE.PESSOATELEFONE_CONSULTADataTable(), null, "T.IDPESSOATELEFONE");
        }

        /// <summary>Writes the added, modified and deleted rows (an added row's key &lt;= 0 gets MAX + 1) on the caller's transaction.</summary>
        public void AtualizarPessoaTelefone(DsPESSOATELEFONE.PESSOATELEFONEDataTable tabela, OracleConnection conn, OracleTransaction t)
        {
            Utilitarios.Gravar(tabela, conn, t);
        }
    }
}
