using System.Data.OracleClient;
using Utils.Classes;

namespace Configuracoes.Classes.PessoaEnderecoEletronico
{
    /// <summary>E-mails and home pages of a person (table PESSOAENDERECOELETRONICO).</summary>
    public class PESSOAENDERECOELETRONICO
    {
        public DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable getPessoaEnderecoEletronicoByIdPessoa(string idPessoa)
        {
            return new AcessoDados(
                "SELECT IDPESSOA, IDPESSOAENDERECOELETRONICO, TIPO, ENDERECO, SITUACAO, " +
                "CASE TIPO WHEN 1 THEN 'E-mail' ELSE 'Home page' END AS DESCTIPO, " +
                "CASE SITUACAO WHEN 1 THEN 'Ativo' ELSE 'Inativo' END AS DESCSITUACAO FROM PESSOAENDERECOELETRONICO")
                .Filtro("IDPESSOA = :IDPESSOA", idPessoa)
                .Preencher(new DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICO_CONSULTADataTable(), null, "IDPESSOAENDERECOELETRONICO");
        }

        /// <summary>Writes the added, modified and deleted rows (an added row's key &lt;= 0 gets MAX + 1) on the caller's transaction.</summary>
        public void AtualizarPessoaEnderecoEletronico(DsPESSOAENDERECOELETRONICO.PESSOAENDERECOELETRONICODataTable tabela, OracleConnection conn, OracleTransaction t)
        {
            Utilitarios.Gravar(tabela, conn, t);
        }
    }
}
