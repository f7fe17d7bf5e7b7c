using System;
using System.Data.OracleClient;
using ControleAcesso.Classes.Auditoria;
using ControleAcesso.Classes.DominioCA;
using Utils.Classes;

namespace Configuracoes.Classes.EscTurma
{
    /// <summary>School classes (table ESCTURMA) and their weekly schedule (table ESCTURMAHOR, one row per class).</summary>
    public class ESCTURMA
    {
        private static readonly string[] Colunas = { "IDLOCAL", "IDSERIE", "IDMODALIDADE", "IDTURNO", "CODTURMA", "OBSERVACAO", "IDUSUARIO" };

        private static readonly string[] Horarios = {
            "SEG_MAT", "SEG_VES", "SEG_NOT", "TER_MAT", "TER_VES", "TER_NOT", "QUA_MAT", "QUA_VES", "QUA_NOT",
            "QUI_MAT", "QUI_VES", "QUI_NOT", "SEX_MAT", "SEX_VES", "SEX_NOT", "SAB_MAT", "SAB_VES", "SAB_NOT",
            "DOM_MAT", "DOM_VES", "DOM_NOT" };

        /// <summary>Classes with school, level and series descriptions; null or empty filters are ignored, codTurma is a part of the code.</summary>
        public DsESCTURMA.ESCTURMA_CONSULTADataTable GetEscTurma(string idLocal, string codTurma)
        {
            return new AcessoDados(
                "SELECT T.IDTURMA, T.IDLOCAL, COALESCE(L.IDINTEGRACAO, '') AS IDINTEGRACAOLOCAL, P.NOMEPESSOA AS NOMELOCAL, " +
                "S.IDNIVEL, N.DESCRICAO AS DESCRICAONIVEL, T.IDSERIE, T.IDMODALIDADE, T.IDTURNO, " +
                "S.DESCRICAO || ' - ' || M.DESCRICAO || ' - ' || TU.DESCRICAO AS DESCRICAODETALHADA, T.CODTURMA, T.OBSERVACAO, T.IDUSUARIO " +
                "FROM ESCTURMA T JOIN ESCLOCAL L ON L.IDLOCAL = T.IDLOCAL JOIN PESSOA P ON P.IDPESSOA = L.IDPESSOA " +
                "JOIN ESCSERIE S ON S.IDSERIE = T.IDSERIE JOIN ESCNIVEL N ON N.IDNIVEL = S.IDNIVEL " +
                "JOIN ESCMODALIDADE M ON M.IDMODALIDADE = T.IDMODALIDADE JOIN ESCTURNO TU ON TU.IDTURNO = T.IDTURNO")
                .Filtro("T.IDLOCAL = :IDLOCAL", idLocal)
                .Filtro("T.CODTURMA LIKE :CODTURMA", codTurma == null ? null : "%" + codTurma + "%")
                .Preencher(new DsESCTURMA.ESCTURMA_CONSULTADataTable(), null, "P.NOMEPESSOA, T.CODTURMA");
        }

        /// <summary>The class's schedule row (none for a class saved without one).</summary>
        public DsESCTURMA.ESCTURMAHORDataTable GetEscTurmaHor(string idTurma)
        {
            return new AcessoDados("SELECT IDTURMA, " + string.Join(", ", Horarios) + " FROM ESCTURMAHOR")
                .Filtro("IDTURMA = :IDTURMA", idTurma)
                .Preencher(new DsESCTURMA.ESCTURMAHORDataTable(), null, "IDTURMA");
        }

        /// <summary>
        /// Inserts (Incluir; IDTURMA &lt;= 0 gets MAX + 1, written back into the row) or updates (Alterar) the class
        /// on the caller's transaction and records the audit. Returns the IDTURMA.
        /// </summary>
        public string Gravar(DsESCTURMA.ESCTURMARow row, AcoesPagina acao, OracleConnection conn, OracleTransaction t,
            decimal idEmpresa, decimal idUsuario, string sigla, string host, string url)
        {
            Auditar(DomFuncionalidadeModuloCF.ESC_TURMA, conn, t, idEmpresa, idUsuario, sigla, host, url);
            if (acao == AcoesPagina.Incluir)
            {
                if (row.IDTURMA <= 0)
                    row.IDTURMA = AcessoDados.NovaChave("ESCTURMA", "IDTURMA", conn, t);
                AcessoDados.Inserir("ESCTURMA", "IDTURMA", row, conn, t, Colunas);
            }
            else if (acao == AcoesPagina.Alterar)
                AcessoDados.Atualizar("ESCTURMA", "IDTURMA", row, conn, t, Colunas);
            return row.IDTURMA.ToString();
        }

        /// <summary>Inserts (Incluir, or a new row) or updates (Alterar) the class's schedule row and records the audit. Returns the IDTURMA.</summary>
        public string Gravar(DsESCTURMA.ESCTURMAHORRow row, AcoesPagina acao, OracleConnection conn, OracleTransaction t,
            decimal idEmpresa, decimal idUsuario, string sigla, string host, string url)
        {
            Auditar(DomFuncionalidadeModuloCF.ESC_TURMAHOR, conn, t, idEmpresa, idUsuario, sigla, host, url);
            if (acao == AcoesPagina.Incluir || row.RowState == System.Data.DataRowState.Detached)
                AcessoDados.Inserir("ESCTURMAHOR", "IDTURMA", row, conn, t, Horarios);
            else if (acao == AcoesPagina.Alterar)
                AcessoDados.Atualizar("ESCTURMAHOR", "IDTURMA", row, conn, t, Horarios);
            return row.IDTURMA.ToString();
        }

        private static void Auditar(DomFuncionalidadeModuloCF funcionalidade, OracleConnection conn, OracleTransaction t,
            decimal idEmpresa, decimal idUsuario, string sigla, string host, string url)
        {
            new AUDITORIA().SetarParametrosAuditoriaOracle(idEmpresa.ToString(), idUsuario.ToString(), sigla, host, url, "s", conn, (int)funcionalidade, t);
        }
    }
}
