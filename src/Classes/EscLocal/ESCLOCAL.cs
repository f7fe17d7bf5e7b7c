using System;
using System.Configuration;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using ControleAcesso.Classes.Auditoria;
using ControleAcesso.Classes.DominioCA;
using Utils.Classes;

namespace Configuracoes.Classes.EscLocal
{
    /// <summary>Schools (table ESCLOCAL), each one a person (table PESSOA) with addresses, telephones and e-mails.</summary>
    public class ESCLOCAL
    {
        private static readonly string[] ColunasPessoa = { "IDEMPRESA", "NOMEPESSOA", "NOMEFANTASIA", "CNPJ", "ORIGEMCADASTRO", "OBSERVACAO", "IDUSUARIOREGISTRO" };

        private static readonly string[] ColunasLocal = { "IDPESSOA", "IDEMPRESA", "IDINTEGRACAO", "IDINEP", "ESFERA", "ORIGEM", "SITUACAO", "NOMECONTATO",
            "DEPARTAMENTOCONTATO", "ATTDADOSPRXLOGIN", "ANOLETIVOVIGENTE", "HABPRECADASTROALUNO", "IDUSUARIOREGISTRO" };

        /// <summary>
        /// Schools with their person's data; null or empty filters are ignored, the text filters match a part
        /// (any case; the CNPJ by its digits). ordem is used when it names a column of the result, else by name.
        /// </summary>
        public DsESCLOCAL.ESCLOCALDataTable GetEscLocal(string idLocal, string idPessoa, string nomePessoa, string nomeFantasia,
            string cnpj, string idInep, string idIntegracao, string situacao, string ordem)
        {
            return new AcessoDados(
                "SELECT E.IDLOCAL, E.IDINTEGRACAO, E.IDINEP, E.ESFERA, E.ORIGEM, E.SITUACAO, E.IDPESSOA, P.NOMEPESSOA, E.IDEMPRESA, " +
                "E.IDUSUARIOREGISTRO, P.ORIGEMCADASTRO, P.OBSERVACAO, P.NOMEFANTASIA, P.CNPJ, E.NOMECONTATO, E.DEPARTAMENTOCONTATO, " +
                "E.ATTDADOSPRXLOGIN, E.ANOLETIVOVIGENTE, E.HABPRECADASTROALUNO, " +
                "CASE E.SITUACAO WHEN 1 THEN 'Ativo' ELSE 'Inativo' END AS DESCSITUACAO " +
                "FROM ESCLOCAL E JOIN PESSOA P ON P.IDPESSOA = E.IDPESSOA")
                .Filtro("E.IDLOCAL = :IDLOCAL", idLocal)
                .Filtro("E.IDPESSOA = :IDPESSOA", idPessoa)
                .Filtro("UPPER(P.NOMEPESSOA) LIKE UPPER(:NOMEPESSOA)", Parte(nomePessoa))
                .Filtro("UPPER(P.NOMEFANTASIA) LIKE UPPER(:NOMEFANTASIA)", Parte(nomeFantasia))
                .Filtro("REPLACE(REPLACE(REPLACE(P.CNPJ, '.', ''), '/', ''), '-', '') LIKE :CNPJ", Parte(cnpj == null ? null : Regex.Replace(cnpj, @"\D", "")))
                .Filtro("UPPER(E.IDINEP) LIKE UPPER(:IDINEP)", Parte(idInep))
                .Filtro("UPPER(E.IDINTEGRACAO) LIKE UPPER(:IDINTEGRACAO)", Parte(idIntegracao))
                .Filtro("E.SITUACAO = :SITUACAO", situacao)
                .Preencher(new DsESCLOCAL.ESCLOCALDataTable(), ordem, "P.NOMEPESSOA");
        }

        /// <summary>
        /// Incluir: inserts the person and the school with new keys (MAX + 1), written into dr. Alterar: updates both.
        /// Runs on the caller's transaction and records the audit. Returns "idLocal;idPessoa".
        /// </summary>
        public string Gravar(DsESCLOCAL.ESCLOCALRow dr, AcoesPagina acao, OracleConnection conn, OracleTransaction t,
            decimal idEmpresa, decimal idUsuario, string sigla, string host, string url)
        {
            Auditar(idEmpresa.ToString(), idUsuario.ToString(), sigla, host, url, conn, t);
            if (acao == AcoesPagina.Incluir)
            {
                dr.IDPESSOA = AcessoDados.NovaChave("PESSOA", "IDPESSOA", conn, t);
                AcessoDados.Inserir("PESSOA", "IDPESSOA", dr, conn, t, ColunasPessoa);
                dr.IDLOCAL = AcessoDados.NovaChave("ESCLOCAL", "IDLOCAL", conn, t);
                AcessoDados.Inserir("ESCLOCAL", "IDLOCAL", dr, conn, t, ColunasLocal);
            }
            else if (acao == AcoesPagina.Alterar)
            {
                AcessoDados.Atualizar("PESSOA", "IDPESSOA", dr, conn, t, ColunasPessoa);
                AcessoDados.Atualizar("ESCLOCAL", "IDLOCAL", dr, conn, t, ColunasLocal);
            }
            dr.DESCSITUACAO = dr.SITUACAO == 1 ? "Ativo" : "Inativo";
            return dr.IDLOCAL + ";" + dr.IDPESSOA;
        }

        /// <summary>
        /// Deletes the school, its related users, its person's telephones, e-mails and addresses and the person,
        /// in a transaction of its own. A school still referenced (e.g. by classes) makes the database refuse it.
        /// </summary>
        public void Excluir(DsESCLOCAL.ESCLOCALRow dr, string idEmpresa, string idUsuario, string sigla, string host, string url)
        {
            using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
            {
                conn.Open();
                OracleTransaction t = conn.BeginTransaction();
                try
                {
                    Auditar(idEmpresa, idUsuario, sigla, host, url, conn, t);
                    foreach (string tabela in new[] { "ESCLOCALUSUARIO", "ESCLOCAL" })
                        Excluir("DELETE FROM " + tabela + " WHERE IDLOCAL = :ID", dr.IDLOCAL, conn, t);
                    foreach (string tabela in new[] { "PESSOATELEFONE", "PESSOAENDERECOELETRONICO", "PESSOAENDERECO", "PESSOA" })
                        Excluir("DELETE FROM " + tabela + " WHERE IDPESSOA = :ID", dr.IDPESSOA, conn, t);
                    t.Commit();
                }
                catch
                {
                    t.Rollback();
                    throw;
                }
            }
        }

        private static string Parte(string texto)
        {
            return string.IsNullOrEmpty(texto) ? null : "%" + texto.Trim() + "%";
        }

        private static void Excluir(string sql, decimal id, OracleConnection conn, OracleTransaction t)
        {
            using (OracleCommand cmd = new OracleCommand(sql, conn, t))
            {
                cmd.Parameters.AddWithValue("ID", id);
                cmd.ExecuteNonQuery();
            }
        }

        private static void Auditar(string idEmpresa, string idUsuario, string sigla, string host, string url, OracleConnection conn, OracleTransaction t)
        {
            new AUDITORIA().SetarParametrosAuditoriaOracle(idEmpresa, idUsuario, sigla, host, url, "s", conn,
                (int)DomFuncionalidadeModuloCF.INSTITUICAO_ENSINO_INFORMACOES_GERAIS, t);
        }
    }
}
