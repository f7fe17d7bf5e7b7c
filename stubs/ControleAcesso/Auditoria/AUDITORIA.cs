// Stand-in for the access-control module (ControleAcesso.Classes): audit trail, one AUDITORIA row per save.
using System;
using System.Data.Common;
using System.Data.OracleClient;

namespace ControleAcesso.Classes.Auditoria
{
    public class AUDITORIA
    {
        private const string Insert =
            "INSERT INTO AUDITORIA (IDEMPRESA, IDUSUARIO, SIGLAMODULO, HOST, URL, FUNCIONALIDADE, DATAHORA) " +
            "VALUES (:IDEMPRESA, :IDUSUARIO, :SIGLAMODULO, :HOST, :URL, :FUNCIONALIDADE, datetime('now', 'localtime'))";

        /// <summary>Inserts the audit row inside the caller's transaction. The flag gravar is accepted and not used.</summary>
        public void SetarParametrosAuditoriaOracle(string idEmpresa, string idUsuario, string siglaModulo, string host, string url,
            string gravar, OracleConnection conn, int funcionalidade, OracleTransaction tran)
        {
            using (OracleCommand cmd = new OracleCommand(Insert, conn, tran))
                Gravar(cmd, idEmpresa, idUsuario, siglaModulo, host, url, funcionalidade);
        }

        /// <summary>Inserts the audit row on an open connection (no transaction); tela is the feature/screen code.</summary>
        public void SetarParametrosAuditoria(string idEmpresa, string idUsuario, string siglaModulo, string host, string url,
            string gravar, DbConnection conn, int tela)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = Insert;
                Gravar(cmd, idEmpresa, idUsuario, siglaModulo, host, url, tela);
            }
        }

        private static void Gravar(DbCommand cmd, string idEmpresa, string idUsuario, string siglaModulo, string host, string url, int funcionalidade)
        {
            Parametro(cmd, "IDEMPRESA", Convert.ToInt64(idEmpresa));
            Parametro(cmd, "IDUSUARIO", Convert.ToInt64(idUsuario));
            Parametro(cmd, "SIGLAMODULO", siglaModulo);
            Parametro(cmd, "HOST", host);
            Parametro(cmd, "URL", url);
            Parametro(cmd, "FUNCIONALIDADE", funcionalidade);
            cmd.ExecuteNonQuery();
        }

        private static void Parametro(DbCommand cmd, string nome, object valor)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = nome;
            p.Value = valor ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }
    }
}
