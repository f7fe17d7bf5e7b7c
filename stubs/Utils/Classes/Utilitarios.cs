// Stand-in for the maker's Utils library: page helpers (action, URLs, alerts, state, form filling,
// validation) and the generic DataTable writer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utils.Controls;

namespace Utils.Classes
{
    public enum AcoesPagina
    {
        Pesquisar = 1, Incluir = 2, Alterar = 3, Visualizar = 4, Consultar = 5,
        Atualizar = 6, Cancelar = 7, Editar = 8, LiberaCartao = 9
    }

    public static class Utilitarios
    {
        #region Action and URLs

        /// <summary>The page action from the query string "acao"; 0 when absent or invalid.</summary>
        public static AcoesPagina GetAcao()
        {
            int acao;
            HttpContext ctx = HttpContext.Current;
            return ctx != null && int.TryParse(ctx.Request.QueryString["acao"], out acao) ? (AcoesPagina)acao : 0;
        }

        public static string Redirecionar(string url, AcoesPagina acao) { return Redirecionar(url, acao, (Hashtable)null); }

        public static string Redirecionar(string url, AcoesPagina acao, string n1, string v1)
        {
            return NaAplicacao(url) + Consulta(acao, n1, v1);
        }

        public static string Redirecionar(string url, AcoesPagina acao, string n1, string v1, string n2, string v2)
        {
            return NaAplicacao(url) + Consulta(acao, n1, v1, n2, v2);
        }

        public static string Redirecionar(string url, AcoesPagina acao, string n1, string v1, string n2, string v2, string n3, string v3)
        {
            return NaAplicacao(url) + Consulta(acao, n1, v1, n2, v2, n3, v3);
        }

        /// <summary>url is relative to this application ("/WebForms/X.aspx") or already carries its path (Request.Path).</summary>
        public static string Redirecionar(string url, AcoesPagina acao, Hashtable ht)
        {
            return NaAplicacao(url) + Consulta(acao, Pares(ht));
        }

        /// <summary>url is taken from the site root (another application on the same host).</summary>
        public static string RedirecionarOutroModulo(string url, AcoesPagina acao, Hashtable ht)
        {
            return url + Consulta(acao, Pares(ht));
        }

        private static string NaAplicacao(string url)
        {
            string app = (HttpRuntime.AppDomainAppVirtualPath ?? "").TrimEnd('/');
            return app != "" && url.StartsWith(app + "/", StringComparison.OrdinalIgnoreCase) ? url : app + url;
        }

        private static string[] Pares(Hashtable ht)
        {
            if (ht == null) return new string[0];
            return ht.Cast<DictionaryEntry>().SelectMany(e => new[] { Convert.ToString(e.Key), Convert.ToString(e.Value) }).ToArray();
        }

        private static string Consulta(AcoesPagina acao, params string[] pares)
        {
            var sb = new StringBuilder("?acao=").Append((int)acao);
            for (int i = 0; i + 1 < pares.Length; i += 2)
                sb.Append('&').Append(HttpUtility.UrlEncode(pares[i])).Append('=').Append(HttpUtility.UrlEncode(pares[i + 1]));
            return sb.ToString();
        }

        #endregion

        #region Scripts and messages

        /// <summary>Shows a browser alert after the page loads, then focuses the control.</summary>
        public static void Alerta(Control control, string mensagem)
        {
            // "</" is broken up so the message cannot close the script block.
            string script = "alert('" + EscapaJs(mensagem).Replace("</", "<\\/") + "');" +
                "var c = document.getElementById('" + control.ClientID + "'); if (c && c.focus) c.focus();";
            ScriptManager.RegisterStartupScript(control.Page, typeof(Utilitarios), "alerta_" + control.ClientID, script, true);
        }

        /// <summary>The exception message, safe inside a JS single-quoted string.</summary>
        public static string MensagemErro(Exception ex) { return EscapaJs(ex.Message); }

        // Escapes for a JS single-quoted string; pairs already escaped (\n, \', \\) are kept, so
        // escaping twice changes nothing.
        private static string EscapaJs(string texto)
        {
            var sb = new StringBuilder();
            string s = texto ?? "";
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length && "n'\\".IndexOf(s[i + 1]) >= 0) sb.Append(c).Append(s[++i]);
                else if (c == '\\') sb.Append("\\\\");
                else if (c == '\'') sb.Append("\\'");
                else if (c == '\n') sb.Append("\\n");
                else if (c != '\r') sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>Enter in the box clicks the button.</summary>
        public static void AddEnterActionTextBox(TextBox box, Control button)
        {
            box.Attributes["onkeydown"] = "if ((event.which || event.keyCode) == 13) { document.getElementById('" +
                button.ClientID + "').click(); return false; }";
        }

        #endregion

        #region ViewState and Session

        public static object GetViewState(StateBag vs, string key, bool remover) { return GetViewState(vs, key, remover, null); }

        public static object GetViewState(StateBag vs, string key, bool remover, object padrao)
        {
            object valor = vs[key];
            if (remover) vs.Remove(key);
            return valor ?? padrao;
        }

        public static void AddViewState(StateBag vs, string key, object value) { vs[key] = value; }

        public static T GetSession<T>(Page page, string key, bool remover)
        {
            object valor = page.Session[key];
            if (remover) page.Session.Remove(key);
            return valor == null ? default(T) : (T)valor;
        }

        public static void AddSession(Page page, string key, object value) { page.Session[key] = value; }

        public static void AddSession<T>(Page page, string key, T value) { page.Session[key] = value; }

        #endregion

        #region Form filling and validation (Utils controls anywhere in the page's control tree)

        public static void PreparaInclusao(Page page)
        {
            foreach (WebControl c in ControlesUtils(page))
            {
                if (c is TextBoxUtils) ((TextBoxUtils)c).Text = "";
                if (c is CheckBoxUtils) ((CheckBoxUtils)c).Checked = false;
                c.Enabled = true;
            }
        }

        public static void PreparaAlteracao(Page page, DataRow row) { Preencher(page, row, true); }

        public static void PreparaVisualizacao(Page page, DataRow row) { Preencher(page, row, false); }

        private static void Preencher(Page page, DataRow row, bool habilitado)
        {
            foreach (WebControl c in ControlesUtils(page))
            {
                string campo = c is TextBoxUtils ? ((TextBoxUtils)c).Campo : c is DropDownListUtils ? ((DropDownListUtils)c).Campo
                    : c is RadioButtonListUtils ? ((RadioButtonListUtils)c).Campo : ((CheckBoxUtils)c).Campo;
                if (!string.IsNullOrEmpty(campo) && row.Table.Columns.Contains(campo))
                {
                    object valor = row[campo];
                    if (c is TextBoxUtils)
                        ((TextBoxUtils)c).Text = Convert.ToString(valor);
                    else if (c is CheckBoxUtils)
                        ((CheckBoxUtils)c).Checked = valor is bool ? (bool)valor : valor != DBNull.Value && Convert.ToDecimal(valor) != 0;
                    else
                    {
                        var lista = (ListControl)c;
                        lista.ClearSelection();
                        ListItem item = lista.Items.FindByValue(Convert.ToString(valor));
                        if (item != null) item.Selected = true;
                    }
                }
                c.Enabled = habilitado;
            }
        }

        /// <summary>"" when every visible required Utils control is filled, else one line per missing field joined by \n.</summary>
        public static string ValidaPreenchimento(Page page)
        {
            var faltando = new List<string>();
            foreach (WebControl c in ControlesUtils(page))
            {
                if (!c.Visible) continue;
                var texto = c as TextBoxUtils;
                var combo = c as DropDownListUtils;
                var radio = c as RadioButtonListUtils;
                string descricao = null;
                if (texto != null && texto.Required && texto.Text.Trim() == "") descricao = texto.Descricao;
                else if (combo != null && combo.Required && combo.SelectedValue == "") descricao = combo.Descricao;
                else if (radio != null && radio.Required && radio.SelectedValue == "") descricao = radio.Descricao;
                else continue;
                faltando.Add(" - " + (string.IsNullOrEmpty(descricao) ? c.ID : descricao) + " é obrigatório!");
            }
            return string.Join("\\n", faltando);
        }

        private static IEnumerable<WebControl> ControlesUtils(Control raiz)
        {
            foreach (Control c in raiz.Controls)
            {
                if (c is TextBoxUtils || c is DropDownListUtils || c is RadioButtonListUtils || c is CheckBoxUtils)
                    yield return (WebControl)c;
                foreach (WebControl filho in ControlesUtils(c))
                    yield return filho;
            }
        }

        #endregion

        #region Generic DataTable writer

        /// <summary>
        /// Writes the added, modified and deleted rows of changes, in their order, into the table named
        /// changes.TableName, keyed by changes.PrimaryKey. An added row whose last key column is numeric
        /// and &lt;= 0 gets MAX+1 (within the other key columns) and keeps that key in the row.
        /// </summary>
        public static void Gravar(DataTable changes, DbConnection conn, DbTransaction tran)
        {
            DataColumn[] chave = changes.PrimaryKey;
            if (chave.Length == 0)
                throw new InvalidOperationException("Gravar: a tabela " + changes.TableName + " não tem chave primária.");
            DataColumn[] todas = changes.Columns.Cast<DataColumn>().ToArray();
            DataColumn[] demais = todas.Except(chave).ToArray();
            if (demais.Length == 0) demais = todas;
            string tabela = changes.TableName;

            foreach (DataRow row in changes.Rows)
            {
                var valores = new List<object>();
                Func<object, string> p = v => { valores.Add(v); return ":p" + (valores.Count - 1); };
                string sql;
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        NovaChave(row, chave, conn, tran);
                        sql = "INSERT INTO " + tabela + " (" + string.Join(", ", todas.Select(c => c.ColumnName)) +
                              ") VALUES (" + string.Join(", ", todas.Select(c => p(row[c]))) + ")";
                        break;
                    case DataRowState.Modified:
                        sql = "UPDATE " + tabela + " SET " + string.Join(", ", demais.Select(c => c.ColumnName + " = " + p(row[c]))) +
                              " WHERE " + string.Join(" AND ", chave.Select(c => c.ColumnName + " = " + p(row[c, DataRowVersion.Original])));
                        break;
                    case DataRowState.Deleted:
                        sql = "DELETE FROM " + tabela +
                              " WHERE " + string.Join(" AND ", chave.Select(c => c.ColumnName + " = " + p(row[c, DataRowVersion.Original])));
                        break;
                    default:
                        continue;
                }
                using (DbCommand cmd = Comando(conn, tran, sql, valores))
                    cmd.ExecuteNonQuery();
            }
        }

        // Temporary key (numeric, <= 0) in the last key column -> MAX+1 within the other key columns.
        private static void NovaChave(DataRow row, DataColumn[] chave, DbConnection conn, DbTransaction tran)
        {
            DataColumn ultima = chave[chave.Length - 1];
            TypeCode tipo = Type.GetTypeCode(ultima.DataType);
            if (tipo < TypeCode.SByte || tipo > TypeCode.Decimal || Convert.ToDecimal(row[ultima]) > 0) return;

            var valores = new List<object>();
            string filtro = string.Join(" AND ", chave.Take(chave.Length - 1).Select(c =>
            {
                valores.Add(row[c]);
                return c.ColumnName + " = :p" + (valores.Count - 1);
            }));
            string sql = "SELECT COALESCE(MAX(" + ultima.ColumnName + "), 0) + 1 FROM " + row.Table.TableName +
                         (filtro == "" ? "" : " WHERE " + filtro);
            using (DbCommand cmd = Comando(conn, tran, sql, valores))
                row[ultima] = cmd.ExecuteScalar();
        }

        private static DbCommand Comando(DbConnection conn, DbTransaction tran, string sql, List<object> valores)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.Transaction = tran;
            cmd.CommandText = sql;
            for (int i = 0; i < valores.Count; i++)
            {
                DbParameter parametro = cmd.CreateParameter();
                parametro.ParameterName = "p" + i;
                parametro.Value = valores[i] ?? DBNull.Value;
                cmd.Parameters.Add(parametro);
            }
            return cmd;
        }

        #endregion

        #region Text

        /// <summary>Digits as 000.000.000-00 (left-padded with zeros); anything else unchanged.</summary>
        public static string FormataCPF(string cpf)
        {
            string digitos = Regex.Replace(cpf ?? "", @"\D", "");
            if (digitos.Length == 0 || digitos.Length > 11) return cpf;
            return Convert.ToInt64(digitos).ToString(@"000\.000\.000\-00");
        }

        /// <summary>Trimmed, with inner runs of spaces reduced to one.</summary>
        public static string TextoJusto(string texto) { return Regex.Replace((texto ?? "").Trim(), " {2,}", " "); }

        #endregion
    }
}
