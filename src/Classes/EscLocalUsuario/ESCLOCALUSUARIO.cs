using System.Data;
using System.Data.OracleClient;
using Utils.Classes;

namespace Configuracoes.Classes.EscLocalUsuario
{
    /// <summary>External users related to a school (table ESCLOCALUSUARIO).</summary>
    public class ESCLOCALUSUARIO
    {
        /// <summary>Relations with the user's name and CPF and the school's name; KEYFIELD is IDLOCAL and IDUSUARIO as text.</summary>
        public DsESCLOCALUSUARIO.ESCLOCALUSUARIO_CONSULTADataTable GetEscLocalUsuario(string idLocal, string idUsuario, string situacao)
        {
            return new AcessoDados(
                "SELECT R.IDLOCAL, R.IDUSUARIO, R.SITUACAO, U.NOMECOMPLETO, U.CPF, P.NOMEPESSOA AS NOMELOCAL, " +
                "R.IDLOCAL || R.IDUSUARIO AS KEYFIELD, U.EXTERNO, L.SITUACAO AS SITUACAOLOCAL FROM ESCLOCALUSUARIO R " +
                "JOIN USUARIO U ON U.IDUSUARIO = R.IDUSUARIO JOIN ESCLOCAL L ON L.IDLOCAL = R.IDLOCAL JOIN PESSOA P ON P.IDPESSOA = L.IDPESSOA")
                .Filtro("R.IDLOCAL = :IDLOCAL", idLocal)
                .Filtro("R.IDUSUARIO = :IDUSUARIO", idUsuario)
                .Filtro("R.SITUACAO = :SITUACAO", situacao)
                .Preencher(new DsESCLOCALUSUARIO.ESCLOCALUSUARIO_CONSULTADataTable(), null, "U.NOMECOMPLETO");
        }

        /// <summary>Writes the rows of a table named ESCLOCALUSUARIO (IDLOCAL, IDUSUARIO, SITUACAO) on the caller's transaction.</summary>
        public void Gravar(DataTable tabela, OracleConnection conn, OracleTransaction t)
        {
            Utilitarios.Gravar(tabela, conn, t);
        }
    }
}
