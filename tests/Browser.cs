/*
 * Drives the running site over HTTP as a browser would for the xUnit tests, which run one at a
 * time. One HttpClient keeps the cookies, so the session from SignedIn carries over, and it turns
 * off automatic redirects, so each response's status and Location can be checked. Send stores the
 * URL, status, Location and HTML of every response. Post rebuilds the form from that HTML,
 * overlays the given values and the pressed button, and posts to the form's action. The reading
 * helpers find controls by the end of their client ids, so naming-container prefixes do not
 * matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MaxBlox.Tests
{
    /// <summary>One browser on the running site: its cookies, the last page, and its form posted back as a browser does.</summary>
    public class Browser
    {
        /// <summary>
        /// SITE_URL overrides the default local address.
        /// </summary>
        public static readonly string Site = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });

        public string Url = "";
        public string Html = "";
        public HttpStatusCode Status;
        public string Location = "";
        public string RawLocation = "";

        public static Browser SignedIn(string user, string path)
        {
            var browser = new Browser();
            // Posts the user id as both id and password; a 302 Found means the sign-in accepted
            // it, and its raw Location is then fetched so the returned page becomes Html.
            browser.Send(HttpMethod.Post, "/login.aspx?ReturnUrl=" + Uri.EscapeDataString(path), new Dictionary<string, string> { ["userid"] = user, ["password"] = user });
            Assert.Equal(HttpStatusCode.Found, browser.Status);
            browser.Get(browser.RawLocation);
            return browser;
        }

        public Browser Get(string path)
        {
            return Send(HttpMethod.Get, path, null);
        }

        public Browser Send(HttpMethod method, string path, Dictionary<string, string> form)
        {
            // A path not starting with "/" resolves against the current page's folder: with Url
            // "/RadLayout/FormatMasks.aspx", "FormatMasks.aspx?id=1" becomes
            // "/RadLayout/FormatMasks.aspx?id=1"; with Url "" it stays as given.
            Url = path.StartsWith("/") ? path : Url.Substring(0, Url.LastIndexOf('/') + 1) + path;
            var request = new HttpRequestMessage(method, Site + Url);
            if (form != null) request.Content = new FormUrlEncodedContent(form);
            HttpResponseMessage response = client.Send(request);
            Status = response.StatusCode;
            // RawLocation keeps the header as sent, for following it; Location is URL-decoded for
            // readable assertions.
            RawLocation = response.Headers.Location == null ? "" : response.Headers.Location.OriginalString;
            Location = WebUtility.UrlDecode(RawLocation);
            // Blocks on the body, so Send returns only with the whole page read.
            Html = response.Content.ReadAsStringAsync().Result;
            return this;
        }

        /// <summary>Posts the page's form: its fields as they stand, the given values (by control id), and the pressed button.</summary>
        public Browser Post(string button, Dictionary<string, string> values = null)
        {
            var form = Fields();
            foreach (var value in values ?? new Dictionary<string, string>())
                form[NameOf(value.Key)] = value.Value;
            if (button != null)
                form[NameOf(button)] = Value(button) ?? button;
            // ASP.NET writes the action with entities such as &amp;, so it is decoded first; a
            // relative action resolves through Send.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Send(HttpMethod.Post, action, form);
        }

        Dictionary<string, string> Fields()
        {
            var form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>"))
            {
                string type = Attr(input.Value, "type") ?? "text", name = Attr(input.Value, "name");
                // Disabled inputs and all buttons are left out, as a browser sends neither.
                if (name == null || input.Value.Contains("disabled=") || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "radio" || type == "checkbox") && !input.Value.Contains("checked=")) continue;
                // A checked box with no value attribute posts "on", as browsers do.
                form[name] = Attr(input.Value, "value") ?? (type == "radio" || type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attr(select.Groups[1].Value, "name");
                var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>").Select(o => o.Value).ToList();
                // A select with no selected option posts its first option, matching a browser's
                // default.
                string chosen = options.FirstOrDefault(o => o.Contains("selected=")) ?? options.FirstOrDefault();
                if (name != null && chosen != null && !select.Groups[1].Value.Contains("disabled=")) form[name] = Attr(chosen, "value");
            }
            foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                string name = Attr(area.Groups[1].Value, "name");
                // The leading line break written after the textarea tag is not part of the value,
                // so it is trimmed along with trailing whitespace.
                if (name != null && !area.Groups[1].Value.Contains("disabled=")) form[name] = WebUtility.HtmlDecode(area.Groups[2].Value.TrimStart('\r', '\n').TrimEnd());
            }
            return form;
        }

        static string Attr(string tag, string name)
        {
            // Matches only double-quoted attributes preceded by whitespace, so looking up "id"
            // does not match inside "clientid=".
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        string Tag(string id)
        {
            // The optional prefix ending in "_" lets "btnSave" match
            // "ctl00_ContentPlaceHolder3_btnSave"; the first matching element wins, and spans are
            // included so labels can be read as well.
            Match m = Regex.Match(Html, "<(input|select|textarea|span)[^>]*id=\"([^\"]*_)?" + id + "\"[^>]*>");
            return m.Success ? m.Value : null;
        }

        /// <summary>The posted name of a control, from its id's end.</summary>
        public string NameOf(string id)
        {
            // Falls back to the id when the control is missing or has no name.
            return Attr(Tag(id) ?? "", "name") ?? id;
        }

        /// <summary>The value of a text box or hidden field, null when the page has no such control.</summary>
        public string Value(string id)
        {
            string tag = Tag(id);
            // Returns "" for a control without a value attribute, such as an empty text box.
            return tag == null ? null : Attr(tag, "value") ?? "";
        }

        public bool IsDisabled(string id)
        {
            // Also false when the page has no such control.
            return (Tag(id) ?? "").Contains("disabled=");
        }

        /// <summary>The selected value of a drop-down list (its first option when none is marked).</summary>
        public string Selected(string id)
        {
            var options = Regex.Match(Html, "<select[^>]*id=\"([^\"]*_)?" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[2].Value;
            var chosen = Regex.Match(options, "<option[^>]*selected=[^>]*>");
            // With no matching select, Attr gets an empty string and returns null.
            return Attr(chosen.Success ? chosen.Value : Regex.Match(options, "<option[^>]*>").Value, "value");
        }

        /// <summary>The text of a table (cells joined by "|"), "" when the page has no such table.</summary>
        public string Table(string id)
        {
            string table = Regex.Match(Html, "<table[^>]*id=\"([^\"]*_)?" + id + "\".*?</table>", RegexOptions.Singleline).Value;
            // Cell ends become "|", then tags and all whitespace go, so a header cell "Format
            // Masks" reads "FormatMasks|".
            return WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(table, "</t[dh]>", "|"), "<[^>]*>|\\s+", ""));
        }

        /// <summary>The options (value, text) of a drop-down list.</summary>
        public List<(string Value, string Text)> Options(string id)
        {
            Match select = Regex.Match(Html, "<select[^>]*id=\"([^\"]*_)?" + id + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            // An option's text is everything up to the next "<", HTML-decoded.
            return Regex.Matches(select.Groups[2].Value, "<option([^>]*)>([^<]*)").Select(o => (Attr(o.Groups[1].Value, "value"), WebUtility.HtmlDecode(o.Groups[2].Value))).ToList();
        }
    }
}
