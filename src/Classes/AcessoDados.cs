using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;

namespace Configuracoes.Classes
{
    /// <summary>
    /// Shared SQL plumbing of the data classes: a SELECT with optional filters (a null or empty value adds
    /// no filter), inserts/updates of listed columns and dropdown lists. Values always go as parameters.
    /// </summary>
    internal class AcessoDados
    {
        private readonly string sql;
        private readonly List<string> filtros = new List<string>();
        private readonly List<OracleParameter> parametros = new List<OracleParameter>();

        public AcessoDados(string select)
        {
            sql = select;
        }

        /// <summary>Adds the condition (e.g. "M.UF = :UF", one parameter) when valor has a value.</summary>
        public AcessoDados Filtro(string condicao, string valor)
        {
            if (!string.IsNullOrEmpty(valor))
            {
                filtros.Add(condicao);
                parametros.Add(new OracleParameter(Regex.Match(condicao, @":(\w+)").Groups[1].Value, valor));
            }
            return this;
        }

        /// <summary>Fills tabela on a connection of its own. ordem is used only when it names a column of tabela.</summary>
        public T Preencher<T>(T tabela, string ordem, string ordemPadrao) where T : DataTable
        {
            using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
            using (OracleCommand cmd = new OracleCommand(sql, conn))
            {
                if (filtros.Count > 0)
                    cmd.CommandText += " WHERE " + string.Join(" AND ", filtros);
                cmd.CommandText += " ORDER BY " + (ordem != null && tabela.Columns.Contains(ordem) ? ordem : ordemPadrao);
                foreach (OracleParameter p in parametros)
                    cmd.Parameters.Add(p);
                new OracleDataAdapter(cmd).Fill(tabela);
            }
            return tabela;
        }

        /// <summary>Dropdown items: an empty item first, then one per row.</summary>
        public static ListItem[] Lista(DataTable tabela, string campoValor, string campoTexto)
        {
            List<ListItem> itens = new List<ListItem> { new ListItem("", "") };
            foreach (DataRow r in tabela.Rows)
                itens.Add(new ListItem(r[campoTexto].ToString(), r[campoValor].ToString()));
            return itens.ToArray();
        }

        /// <summary>
        /// The key of a new row: MAX(coluna) + 1 of tabela, on the caller's transaction; past the highest key ever
        /// given where tabela is AUTOINCREMENT (sqlite_sequence), so a deleted row's key is not given again.
        /// </summary>
        public static decimal NovaChave(string tabela, string coluna, OracleConnection conn, OracleTransaction tran)
        {
            using (OracleCommand cmd = new OracleCommand("SELECT MAX(COALESCE(MAX(" + coluna + "), 0), " +
                "COALESCE((SELECT SEQ FROM SQLITE_SEQUENCE WHERE NAME = :TABELA), 0)) + 1 FROM " + tabela, conn, tran))
            {
                cmd.Parameters.AddWithValue("TABELA", tabela);
                return System.Convert.ToDecimal(cmd.ExecuteScalar());
            }
        }

        /// <summary>INSERT INTO tabela (chave, colunas) with the row's values.</summary>
        public static void Inserir(string tabela, string chave, DataRow row, OracleConnection conn, OracleTransaction tran, params string[] colunas)
        {
            List<string> todas = new List<string>(colunas);
            todas.Insert(0, chave);
            Executar("INSERT INTO " + tabela + " (" + string.Join(", ", todas) + ") VALUES (:" + string.Join(", :", todas) + ")",
                row, conn, tran, todas);
        }

        /// <summary>UPDATE tabela SET colunas WHERE chave = the row's key.</summary>
        public static void Atualizar(string tabela, string chave, DataRow row, OracleConnection conn, OracleTransaction tran, params string[] colunas)
        {
            List<string> todas = new List<string>(colunas);
            string campos = string.Join(", ", todas.ConvertAll(c => c + " = :" + c));
            todas.Add(chave);
            Executar("UPDATE " + tabela + " SET " + campos + " WHERE " + chave + " = :" + chave, row, conn, tran, todas);
        }

        private static void Executar(string sql, DataRow row, OracleConnection conn, OracleTransaction tran, List<string> colunas)
        {
            using (OracleCommand cmd = new OracleCommand(sql, conn, tran))
            {
                foreach (string c in colunas)
                    cmd.Parameters.AddWithValue(c, row[c]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
