// Stand-in for the WebView2 browser control and its DOM helpers (WebView2 needs Edge on Windows and
// the DOM packages are not served): pages load with WebClient (http and file URLs), are parsed with
// HtmlAgilityPack and queried with XPath; nothing renders and no script runs. The control shows the
// text of the loaded page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Core.DevToolsProtocolExtension;

namespace WebView2.DevTools.Dom
{
    public class WebView2Browser : TextBox
    {
        List<Regex> blocked = new List<Regex>();
        HtmlNode body = new HtmlDocument().DocumentNode;

        public WebView2Browser() { Multiline = true; ReadOnly = true; ScrollBars = ScrollBars.Vertical; }

        public string URI { get; private set; } = "";
        public WebView2Browser WebView => this;
        public DomExtension CoreWebView2DOMExtension { get; } = new DomExtension();

        /// <summary>URLs matching one of the patterns (<c>*</c> matches anything) load as empty pages.</summary>
        public void InitFilterUrl(string[] patterns, CoreWebView2WebResourceContext context)
            => blocked = patterns.Select(p => new Regex("^" + Regex.Escape(p).Replace("\\*", ".*") + "$", RegexOptions.IgnoreCase)).ToList();

        public async Task NavigateAndWaitUntilDone(string url, Func<object, EventArgs, Task> done)
        {
            URI = URI == "" ? url : new Uri(new Uri(URI), url).ToString();
            string html = "";
            try
            {
                if (!blocked.Any(r => r.IsMatch(URI)))
                    html = await new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadStringTaskAsync(URI);
            }
            catch (WebException) { }
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            body = doc.DocumentNode.SelectSingleNode("//body") ?? doc.DocumentNode;
            Text = URI + "\r\n\r\n" + HtmlElement.TextOf(body);
            await done(this, EventArgs.Empty);
        }

        public Task<List<HtmlElement>> GetElementsByXPath(string xpath) => HtmlElement.Select(this, body, xpath);
    }

    public class HtmlElement
    {
        readonly WebView2Browser view;
        HtmlNode node;

        public HtmlElement(WebView2Browser webView) { view = webView; node = HtmlNode.CreateNode("<div></div>"); }

        public string InnerHtml { get => node.InnerHtml; set => node.InnerHtml = value; }

        internal static Task<List<HtmlElement>> Select(WebView2Browser view, HtmlNode from, string xpath)
            => Task.FromResult((from.SelectNodes(xpath) ?? Enumerable.Empty<HtmlNode>()).Select(n => new HtmlElement(view) { node = n }).ToList());

        public Task<List<HtmlElement>> GetElementsByXPath(string xpath) => Select(view, node, xpath);
        internal static string TextOf(HtmlNode node) => node == null ? "" : HtmlEntity.DeEntitize(node.InnerText).Trim();

        public Task<string> InnerText() => Task.FromResult(TextOf(node));
        public Task<string> OuterHtml() => Task.FromResult(node.OuterHtml);
        public Task<string> NodeText(string xpath) => Task.FromResult(TextOf(node.SelectSingleNode(xpath)));
        public Task<string> NodeAttr(string xpath, string name) => Task.FromResult(node.SelectSingleNode(xpath)?.GetAttributeValue(name, "") ?? "");
    }
}

namespace Microsoft.Web.WebView2.Core.DevToolsProtocolExtension
{
    /// <summary>The page's script side; there is no script engine behind it, so a script changes nothing.</summary>
    public class DomExtension
    {
        public Task ScriptEvaluateAsync(string script) => Task.CompletedTask;
    }
}
