using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ZenviVia.Tests
{
    /// <summary>A browser-like client for the started site: keeps cookies and posts WebForms with their hidden fields.</summary>
    public class Site
    {
        /// <summary>
        /// OA_HTTP_PORT overrides the port, which is 8080 when unset.
        /// </summary>
        public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("OA_HTTP_PORT") ?? "8080");

        // Mono loses the test's appSettings for SystemConfig when System.Net reads its configuration first
        static Site()
        {
            // Reading the value only loads the settings before the first request.
            ZenviVia.Role.SystemConfig.ConnectionString.ToString();
        }
        public readonly CookieContainer Cookies = new CookieContainer();
        public string Html = "";
        public string Url = "";

        /// <summary>Form fields from name, value pairs.</summary>
        public static Dictionary<string, string> F(params string[] kv)
        {
            var d = new Dictionary<string, string>();
            // An odd count throws on the missing value. A repeated name keeps its last value.
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>Logs a test user (password "pw") in, holding the given permit codes ("2,"): a user with none gets no menu.</summary>
        public static Site LoggedIn(int user, string permits)
        {
            // Replaces the user's permit codes, a comma-terminated list.
            new ZenviVia.Data.DataAccess().UpdateRow("oaptUserPermit", "PermitCode='" + permits + "' WHERE UserID=" + user);
            return LoggedIn(Db.UserName(user), "pw");
        }

        /// <summary>The posted name of the checkbox in the grid row that shows the text.</summary>
        public string RowBox(string text, string box)
        {
            // Each piece after a "<tr" split is one row. The first row holding the text wins.
            foreach (string row in Html.Split(new[] { "<tr" }, StringSplitOptions.None))
                if (row.Contains(text)) return Regex.Match(row, "name=\"([^\"]*" + box + ")\"").Groups[1].Value;
            throw new Exception(text + " not in " + Html);
        }

        public static Site LoggedIn(string user = "administrator", string password = "admin")
        {
            Site s = new Site();
            s.Get("/Login.aspx");
            s.Post(new Dictionary<string, string> { { "txtUserName", user }, { "txtPassword", password }, { "btnLogin", "登录" } });
            // A good login redirects to Main_Default. Any other page means it failed.
            if (!s.Url.Contains("Main_Default")) throw new Exception("login failed: " + s.Html);
            return s;
        }

        public string Get(string path)
        {
            return Send((HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Root + path), null);
        }

        /// <summary>Posts the current page's form: its hidden fields, then the given fields (control names or their ends).</summary>
        public string Post(Dictionary<string, string> fields)
        {
            var body = new StringBuilder();
            // Each name and value is URL-encoded. The trailing & does no harm.
            foreach (var f in Form(fields)) body.Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value)).Append('&');
            // WebForms posts back to its own address, so the current Url is the target.
            var req = (HttpWebRequest)WebRequest.Create(Url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            return Send(req, Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>Posts the current page's form as multipart/form-data, as a browser does with a file box (no file: name "" and no bytes).</summary>
        public string PostFile(Dictionary<string, string> fields, string fileId, string fileName, byte[] file)
        {
            // Ticks make a boundary that the field text is not expected to contain.
            string b = "----oa" + DateTime.Now.Ticks;
            var body = new MemoryStream();
            Action<string> w = s => { byte[] x = Encoding.UTF8.GetBytes(s); body.Write(x, 0, x.Length); };
            foreach (var f in Form(fields)) w("--" + b + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            // An empty fileName with no bytes is what a browser sends for an empty file box.
            w("--" + b + "\r\nContent-Disposition: form-data; name=\"" + FullName(fileId) + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(file, 0, file.Length);
            w("\r\n--" + b + "--\r\n");
            var req = (HttpWebRequest)WebRequest.Create(Url);
            req.Method = "POST";
            req.ContentType = "multipart/form-data; boundary=" + b;
            return Send(req, body.ToArray());
        }

        Dictionary<string, string> Form(Dictionary<string, string> fields)
        {
            var form = new Dictionary<string, string>();
            // Only hidden inputs are carried, such as view state. Their values are HTML-decoded
            // because the attribute text is encoded.
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), value = Attr(m.Value, "value");
                if (name != null) form[name] = HttpUtility.HtmlDecode(value ?? "");
            }
            // Given fields go in last, so they replace hidden ones with the same name.
            foreach (var f in fields) form[FullName(f.Key)] = f.Value;
            return form;
        }

        /// <summary>Calls a script web method (JSON in and out), as the cascading lists do.</summary>
        public string PostJson(string path, string json)
        {
            var req = (HttpWebRequest)WebRequest.Create(Root + path);
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";
            return Send(req, Encoding.UTF8.GetBytes(json));
        }

        /// <summary>The posted name of a control whose name is, or ends with, the given id.</summary>
        string FullName(string id)
        {
            // The first name ending in "$id" wins. Otherwise the id is posted unchanged.
            Match m = Regex.Match(Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"");
            return m.Success ? m.Groups[1].Value : id;
        }

        static string Attr(string tag, string name)
        {
            // The leading whitespace keeps "name" from matching "xname". Only double-quoted values
            // are read.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        string Send(HttpWebRequest req, byte[] body)
        {
            req.CookieContainer = Cookies;
            // Redirects are followed, so Url ends as the final address.
            req.AllowAutoRedirect = true;
            req.Timeout = 120000;
            if (body != null) using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            HttpWebResponse resp;
            try { resp = (HttpWebResponse)req.GetResponse(); }
            catch (WebException e) when (e.Response != null) { resp = (HttpWebResponse)e.Response; }
            using (resp)
            using (var r = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
            {
                Url = resp.ResponseUri.ToString();
                Html = r.ReadToEnd();
                if ((int)resp.StatusCode >= 500) throw new Exception(Url + " " + (int)resp.StatusCode + "\n" + Html);
                return Html;
            }
        }
    }
}
