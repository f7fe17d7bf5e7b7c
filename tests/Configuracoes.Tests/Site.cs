/*
 * Runs the web site as an xUnit collection fixture: one instance is built for the test classes of
 * the "Site" collection and disposed after them. The constructor launches start.sh on free ports
 * with a new temporary data folder, then polls the login page until it answers. Consulta,
 * ConsultaEm and Conta open that folder's SQLite files directly, so tests can prepare and check
 * data behind the site. Dispose stops the process and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace Configuracoes.Tests
{
    /// <summary>
    /// Starts the site once for all tests (start.sh on free ports, fresh databases in a temporary
    /// folder) and stops it at the end.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly string Base;
        public readonly string DataDir;
        private readonly Process processo;

        public Site()
        {
            // Three levels up from the test output folder is taken as the project root that holds
            // start.sh.
            string raiz = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));
            // The GUID in the folder name keeps concurrent or leftover runs from sharing
            // databases.
            DataDir = Path.Combine(Path.GetTempPath(), "configuracoes-tests-" + Guid.NewGuid().ToString("N"));
            // One port is for HTTP and the other for the FastCGI backend.
            int porta = PortaLivre(), portaFcgi = PortaLivre();
            Base = "http://127.0.0.1:" + porta;

            // Quoting the path passes a root containing spaces to bash as one argument; the
            // settings reach start.sh through the environment.
            var info = new ProcessStartInfo("bash", "\"" + Path.Combine(raiz, "start.sh") + "\"") { UseShellExecute = false };
            info.EnvironmentVariables["NO_BUILD"] = "1";
            info.EnvironmentVariables["PORT"] = porta.ToString();
            info.EnvironmentVariables["FCGI_PORT"] = portaFcgi.ToString();
            info.EnvironmentVariables["DATA_DIR"] = DataDir;
            processo = Process.Start(info);

            // The first request compiles the pages: wait until the login page answers.
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create(Base + "/ControleAcesso/Login/Login.aspx");
                    // Up to 240 tries, each allowing 60 s for a reply plus a 0.5 s pause, so a
                    // slow first compile still fits; a refused connection raises WebException and
                    // is simply retried.
                    req.Timeout = 60000;
                    using (var resp = (HttpWebResponse)req.GetResponse())
                        if (resp.StatusCode == HttpStatusCode.OK) return;
                }
                catch (WebException) { }
                Thread.Sleep(500);
            }
            // The log is read before Dispose deletes the folder that holds it, and is put into the
            // startup error.
            string log = File.ReadAllText(Path.Combine(DataDir, "fastcgi.log"));
            Dispose();
            throw new Exception("The site did not start:\n" + log);
        }

        /// <summary>Runs a query on the module's database and returns the first value.</summary>
        public object Consulta(string sql, params object[] valores)
        {
            return ConsultaEm("configuracoes.db", sql, valores);
        }

        /// <summary>Runs a query on one of the site's database files and returns the first value.</summary>
        public object ConsultaEm(string banco, string sql, params object[] valores)
        {
            // A new connection per call lets tests see what the site committed, and no connection
            // stays open between queries.
            using (var con = new SqliteConnection("Data Source=" + Path.Combine(DataDir, banco)))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = sql;
                // Values bind by position to @p0, @p1 and so on, which are the names the tests use
                // in their SQL.
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.Add(new SqliteParameter("@p" + i, valores[i]));
                // Returns the first column of the first row, or null when there is none;
                // statements with no result, such as INSERT or CREATE TRIGGER, also run here.
                return cmd.ExecuteScalar();
            }
        }

        public long Conta(string sql, params object[] valores)
        {
            return Convert.ToInt64(Consulta(sql, valores));
        }

        private static int PortaLivre()
        {
            // Port 0 lets the OS choose a free loopback port; the listener is stopped so the site
            // can bind that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        public void Dispose()
        {
            if (!processo.HasExited)
            {
                // Sends SIGTERM through kill, then waits up to 10 s for the bash process to exit.
                Process.Start("kill", "-TERM " + processo.Id).WaitForExit();
                processo.WaitForExit(10000);
            }
            // Deletion errors are ignored, so a locked or already removed folder does not fail the
            // run.
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Binds the name used in [Collection("Site")] to this fixture, so those classes share one site
    /// and do not run in parallel.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site> { }
}
