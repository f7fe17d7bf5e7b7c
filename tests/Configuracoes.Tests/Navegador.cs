/*
 * Plays a browser against the WebForms site. Every Abre, Clica, PostBack and ClicaLink passes the
 * response to Recebe. Recebe replaces Html, Url and Campos, and throws on an error status or an
 * ASP.NET error page, so a test fails at the step that broke. Preenche and Marca edit Campos
 * before a submit. Clica and PostBack copy Campos, add the button or event fields, and post to the
 * form's action. Short IDs are resolved to full names against the current HTML. Methods return
 * this for chaining, except Quadro.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

namespace Configuracoes.Tests
{
    /// <summary>
    /// A small browser: keeps cookies, follows redirects, and posts a page's form back with its
    /// hidden fields and current values, as a browser does.
    /// </summary>
    public class Navegador
    {
        /// <summary>
        /// The handler's CookieContainer lives inside this client, so every Navegador that Quadro
        /// builds shares the cookies and the session.
        /// </summary>
        private readonly HttpClient http;
        private readonly string baseUrl;
        public string Html { get; private set; }
        public Uri Url { get; private set; }
        public Dictionary<string, string> Campos { get; private set; }

        public Navegador(Site site)
        {
            baseUrl = site.Base;
            // HttpClientHandler follows redirects by default, so Url ends up as the final page.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        private Navegador(HttpClient http, string baseUrl)
        {
            this.http = http;
            this.baseUrl = baseUrl;
        }

        /// <summary>
        /// Opens the page's iframe (or url, relative to this page) as the browser does: same cookies and
        /// session, while this page stays as it was (a pop-up in a frame).
        /// </summary>
        public Navegador Quadro(string url = null)
        {
            // The first iframe's src is HTML-decoded so &amp; becomes &; with no iframe the empty
            // src resolves to this page's own URL.
            url = url ?? HttpUtility.HtmlDecode(Regex.Match(Html, "<iframe[^>]* src=\"([^\"]*)\"").Groups[1].Value);
            // Url is copied so that a relative src resolves against the parent page.
            return new Navegador(http, baseUrl) { Url = Url }.Abre(url);
        }

        /// <summary>The visible index (data-index) of the first row of a grid whose text contains texto; null when none.</summary>
        public string Linha(string grid, string texto)
        {
            // The table whose id ends with the grid name, cut at the first </table> after it.
            string tabela = Regex.Match(Html, "<table id=\"[^\"]*" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            // Rows are tested after HtmlDecode, so text written as entities still matches, and the
            // first row in page order wins.
            return Regex.Matches(tabela, "<tr data-index=\"(\\d+)\".*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Where(m => HttpUtility.HtmlDecode(m.Value).Contains(texto)).Select(m => m.Groups[1].Value).FirstOrDefault();
        }

        /// <summary>Opens a page of the site ("/Configuracoes/...") or a URL relative to the current page.</summary>
        public Navegador Abre(string url)
        {
            // A leading "/" is taken from the site root in Site.Base; any other URL is resolved
            // against the current page.
            Uri destino = url.StartsWith("/") ? new Uri(baseUrl + url) : new Uri(Url, url);
            Recebe(http.GetAsync(destino).Result);
            return this;
        }

        /// <summary>Logs in through the access-control stand-in and lands on the module's home page.</summary>
        public Navegador Entra(string login = "admin")
        {
            // Without a session the module lands on the login form, whose txtLogin and btnEntrar
            // are then used.
            Abre("/Configuracoes/");
            Preenche("txtLogin", login);
            return Clica("btnEntrar");
        }

        /// <summary>Sets a form field by its name or by the ID at the end of its name.</summary>
        public Navegador Preenche(string campo, string valor)
        {
            // A name found in the HTML but absent from Campos, such as a grid's hidden field, is
            // added.
            Campos[Nome(campo)] = valor;
            return this;
        }

        public Navegador Marca(string campo, bool marcado)
        {
            // Here the ID fallback of Nome is allowed as well.
            string nome = Nome(campo, true);
            // Like a browser, an unticked box is not posted at all.
            if (marcado) Campos[nome] = "on"; else Campos.Remove(nome);
            return this;
        }

        /// <summary>Submits the form with a button (its name or ID).</summary>
        public Navegador Clica(string botao)
        {
            // The copy keeps the button's name out of Campos for later submits.
            var dados = new Dictionary<string, string>(Campos);
            // WebForms raises a Button's click from its name in the post; the value is not read.
            dados[NomeDoBotao(botao)] = "x";
            return Envia(dados);
        }

        /// <summary>Submits the form as __doPostBack(target, argument) does.</summary>
        public Navegador PostBack(string alvo, string argumento = "")
        {
            var dados = new Dictionary<string, string>(Campos);
            // A name already containing $ is used as given; otherwise it is resolved, e.g. id
            // ctl00_grd becomes ctl00$grd.
            dados["__EVENTTARGET"] = alvo.Contains("$") ? alvo : Nome(alvo, true);
            dados["__EVENTARGUMENT"] = argumento;
            return Envia(dados);
        }

        /// <summary>Follows a link by its text: a __doPostBack link posts the form back, another is opened.</summary>
        public Navegador ClicaLink(string texto)
        {
            // Only links whose text has no child tags can match, and the decoded, trimmed text
            // must equal texto exactly.
            var link = Regex.Matches(Html, "<a [^>]*href=\"([^\"]*)\"[^>]*>([^<]*)</a>").Cast<Match>()
                .FirstOrDefault(m => HttpUtility.HtmlDecode(m.Groups[2].Value).Trim() == texto);
            if (link == null) throw new Exception("No link " + texto + " at " + Url);
            string href = HttpUtility.HtmlDecode(link.Groups[1].Value);
            var postBack = Regex.Match(href, @"__doPostBack\('([^']*)','([^']*)'\)");
            return postBack.Success ? PostBack(postBack.Groups[1].Value, postBack.Groups[2].Value) : Abre(href);
        }

        public bool Contem(string texto)
        {
            // Raw and decoded HTML are both searched, so "Usuário" matches whether it is written
            // as is or as an entity.
            return Html.Contains(texto) || HttpUtility.HtmlDecode(Html).Contains(texto);
        }

        /// <summary>The text of the script alerts on the page.</summary>
        public string Alertas()
        {
            // Alerts are joined by "|", with escapes kept as written: alert('a\'b') gives a\'b. A
            // page without alerts gives "".
            return string.Join("|", Regex.Matches(Html, @"alert\('((?:[^'\\]|\\.)*)'\)").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        private Navegador Envia(Dictionary<string, string> dados)
        {
            // The first form's action is used, resolved against the current Url.
            string acao = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value;
            Uri destino = new Uri(Url, HttpUtility.HtmlDecode(acao));
            Recebe(http.PostAsync(destino, new FormUrlEncodedContent(dados)).Result);
            return this;
        }

        private void Recebe(HttpResponseMessage resposta)
        {
            Html = resposta.Content.ReadAsStringAsync().Result;
            // RequestMessage.RequestUri is the URL after the redirects.
            Url = resposta.RequestMessage.RequestUri;
            if (!resposta.IsSuccessStatusCode || Html.Contains("Server Error in"))
                throw new Exception("HTTP " + (int)resposta.StatusCode + " at " + Url + "\n" + Html);
            // Campos is rebuilt only once the page passed the check.
            Campos = LeFormulario(Html);
        }

        private string Nome(string campo, bool qualquer = false)
        {
            // An exact key wins; otherwise the first name attribute in page order that equals
            // campo or ends with "$" plus campo is used.
            if (Campos.ContainsKey(campo)) return campo;
            var nomes = Regex.Matches(Html, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct();
            string nome = nomes.FirstOrDefault(n => n == campo || n.EndsWith("$" + campo));
            // With qualquer, an id ending in "_" plus campo is tried next, with every _ turned
            // into $.
            if (nome == null && qualquer)
                nome = Regex.Matches(Html, "id=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value)
                    .Where(i => i == campo || i.EndsWith("_" + campo)).Select(i => i.Replace("_", "$")).FirstOrDefault();
            if (nome == null) throw new Exception("No field " + campo + " at " + Url);
            return nome;
        }

        private string NomeDoBotao(string botao)
        {
            // Only <input> tags are searched, and the first whose name equals botao or ends with
            // "$" plus botao is taken.
            var m = Regex.Matches(Html, "<input[^>]*>").Cast<Match>().Select(x => Atributos(x.Value))
                .FirstOrDefault(a => a.ContainsKey("name") && (a["name"] == botao || a["name"].EndsWith("$" + botao)));
            if (m == null) throw new Exception("No button " + botao + " at " + Url);
            // A disabled button throws, since a browser could not submit it.
            if (m.ContainsKey("disabled")) throw new Exception("Button " + botao + " is disabled at " + Url);
            return m["name"];
        }

        private static Dictionary<string, string> LeFormulario(string html)
        {
            var campos = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                var a = Atributos(m.Value);
                string tipo = a.ContainsKey("type") ? a["type"].ToLower() : "text";
                // Unnamed, disabled and button-like inputs are skipped; buttons are posted only by
                // Clica.
                if (!a.ContainsKey("name") || a.ContainsKey("disabled") || tipo == "submit" || tipo == "button" || tipo == "image") continue;
                // Unchecked boxes and radios are left out; when several radios of one name are
                // checked, the last one overwrites the others.
                if ((tipo == "checkbox" || tipo == "radio") && !a.ContainsKey("checked")) continue;
                // A checked box with no value posts "on", as browsers do.
                campos[a["name"]] = a.ContainsKey("value") ? a["value"] : (tipo == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var a = Atributos(m.Groups[1].Value);
                if (!a.ContainsKey("name") || a.ContainsKey("disabled")) continue;
                var opcoes = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>", RegexOptions.IgnoreCase).Cast<Match>().Select(o => Atributos(o.Groups[1].Value)).ToList();
                // The selected option wins, else the first; a select with no options is left out.
                var escolhida = opcoes.FirstOrDefault(o => o.ContainsKey("selected")) ?? opcoes.FirstOrDefault();
                if (escolhida != null) campos[a["name"]] = escolhida.ContainsKey("value") ? escolhida["value"] : "";
            }
            foreach (Match m in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var a = Atributos(m.Groups[1].Value);
                // All leading CR/LF are dropped, matching the new line that TextBoxUtils writes
                // after the tag, and the text is then decoded.
                if (a.ContainsKey("name") && !a.ContainsKey("disabled")) campos[a["name"]] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return campos;
        }

        private static Dictionary<string, string> Atributos(string tag)
        {
            // Keys ignore case, and the first occurrence of an attribute wins; the tag name and
            // valueless attributes like checked get an empty value.
            var a = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(tag, "([\\w:$\\-]+)(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'))?"))
                if (!a.ContainsKey(m.Groups[1].Value))
                    a[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
            return a;
        }
    }
}
