// Stand-in for the access-control module (ControleAcesso.Classes): users and their menu rights.
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using ControleAcesso.Classes.Menu;

namespace ControleAcesso.Classes.Usuario
{
    public class USUARIO
    {
        /// <summary>Menu rows the user has rights to (all modules when siglaModulo is null), ordered by ORDEM.</summary>
        public DsMENU.CarregaMenuDataTable GetItemAcessoByUsuario(decimal idUsuario, string idEmpresa, string siglaModulo)
        {
            DsMENU.CarregaMenuDataTable dados = new DsMENU.CarregaMenuDataTable();
            Preencher(dados,
                "SELECT I.IDITEM, I.IDITEMPAI, I.SIGLAMODULO, I.TEXTO, I.URL, I.ORDEM, R.INCLUIR, R.ALTERAR, R.EXCLUIR, " +
                "R.VISUALIZAR, R.BOTOESACAOESPECIFICA, I.VISIVEL " +
                "FROM ITEMMENU I JOIN USUARIOITEMMENU R ON R.IDITEM = I.IDITEM JOIN USUARIO U ON U.IDUSUARIO = R.IDUSUARIO " +
                "WHERE R.IDUSUARIO = :IDUSUARIO AND U.IDEMPRESA = :IDEMPRESA AND (:SIGLAMODULO IS NULL OR I.SIGLAMODULO = :SIGLAMODULO) " +
                "ORDER BY I.SIGLAMODULO, I.ORDEM, I.IDITEM",
                new OracleParameter("IDUSUARIO", idUsuario), new OracleParameter("IDEMPRESA", long.Parse(idEmpresa)),
                new OracleParameter("SIGLAMODULO", siglaModulo));
            return dados;
        }

        /// <summary>Active external users of the company not yet related to any school (ESCLOCALUSUARIO).</summary>
        public DsUSUARIO.USUARIODataTable GetUsuarioExternoNaoRelacionado(string idEmpresa)
        {
            DsUSUARIO.USUARIODataTable dados = new DsUSUARIO.USUARIODataTable();
            Preencher(dados,
                "SELECT U.IDUSUARIO, U.NOMECOMPLETO, U.CPF FROM USUARIO U " +
                "WHERE U.IDEMPRESA = :IDEMPRESA AND U.EXTERNO = 1 AND U.SITUACAO = 1 " +
                "AND NOT EXISTS (SELECT 1 FROM ESCLOCALUSUARIO L WHERE L.IDUSUARIO = U.IDUSUARIO) " +
                "ORDER BY U.NOMECOMPLETO",
                new OracleParameter("IDEMPRESA", long.Parse(idEmpresa)));
            return dados;
        }

        private static void Preencher(DataTable dados, string sql, params OracleParameter[] parametros)
        {
            using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
            using (OracleCommand cmd = new OracleCommand(sql, conn))
            {
                foreach (OracleParameter p in parametros)
                    cmd.Parameters.Add(p);
                new OracleDataAdapter(cmd).Fill(dados);
            }
        }
    }
}
