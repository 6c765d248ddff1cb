// The stand-in phone's web browser (no Android counterpart to stand in for beyond the phone's own browser app):
// it loads a page, shows its text, form fields, buttons and links on the screen, posts what the person types
// and follows redirects. A redirect to an address that is not a web one goes back to the system, which hands
// it to the app that takes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace StandIn.Phone
{
    /// <summary>
    /// Open and the tap actions start Navigate, which returns to its caller once it awaits the
    /// request and leaves _loading set, so Print shows a loading line until the request and any
    /// redirects end. The shared client has automatic redirects off, so Navigate follows them
    /// itself, turning each one into a GET with no body. Show clears the page state, and Read turns
    /// each matched element into a closure in _parts that Print replays into whatever writer it is
    /// given. A field's closure reads its value from _fields by index when printed, so typed text
    /// appears on the next print. Submit posts every field, hidden ones included, to the action of
    /// the last form read, or else to the page's own address.
    /// </summary>
    internal sealed class TextBrowser
    {
        private static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        private static readonly Regex Element = new Regex(@"<(title|h1|h2|p|label|button|a)\b([^>]*)>(.*?)</\1>|<input\b([^>]*)>|<form\b([^>]*)>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private static readonly Regex Attribute = new Regex(@"([\w-]+)\s*=\s*""([^""]*)""", RegexOptions.Singleline);

        private readonly Action<Uri> _leave;
        private readonly List<Action<ScreenWriter>> _parts = new List<Action<ScreenWriter>>();
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        private Uri _url;
        private Uri _action;
        private string _title;
        private bool _loading;

        /// <summary>The browser calls leave with an address that no web page answers (the app's scheme).</summary>
        public TextBrowser(Action<Uri> leave)
        {
            _leave = leave;
        }

        public void Open(string url) => Navigate(HttpMethod.Get, new Uri(url), null);

        public void Print(ScreenWriter w)
        {
            w.Line("---- Browser: " + _title + " ----");
            w.Line(_url?.ToString());
            if (_loading)
                w.Line("(loading...)");
            else
                _parts.ForEach(part => part(w));
        }

        private async void Navigate(HttpMethod method, Uri url, HttpContent content)
        {
            _loading = true;
            _url = url;
            try
            {
                while (true)
                {
                    var response = await Http.SendAsync(new HttpRequestMessage(method, url) { Content = content });
                    var location = response.Headers.Location;
                    if ((int)response.StatusCode >= 300 && (int)response.StatusCode < 400 && location != null)
                    {
                        url = location.IsAbsoluteUri ? location : new Uri(url, location);
                        if (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps)
                        {
                            _leave(url);
                            return;
                        }
                        method = HttpMethod.Get;
                        content = null;
                        _url = url;
                        continue;
                    }
                    Show(url, await response.Content.ReadAsStringAsync());
                    return;
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException)
            {
                _title = "Error";
                _parts.Clear();
                _parts.Add(w => w.Line("This page can't be reached: " + ex.Message));
            }
            finally
            {
                _loading = false;
            }
        }

        private void Show(Uri url, string html)
        {
            _url = url;
            _title = url.Host;
            _parts.Clear();
            _fields.Clear();
            _action = url;
            Read(url, html);
        }

        /// <summary>
        /// Adds the page's parts in order: text, fields (named by their labels), buttons and links; an element
        /// that holds fields, buttons or links is read for those.
        /// </summary>
        private void Read(Uri url, string html)
        {
            foreach (Match m in Element.Matches(html))
            {
                var tag = m.Groups[1].Value.ToLowerInvariant();
                var inner = m.Groups[3].Value;
                var attributes = Attributes(m.Groups[m.Groups[4].Success ? 4 : m.Groups[5].Success ? 5 : 2].Value);
                var text = WebUtility.HtmlDecode(Regex.Replace(inner, "<[^>]*>", string.Empty)).Trim();
                if (m.Groups[5].Success)
                    _action = new Uri(url, WebUtility.HtmlDecode(attributes.TryGetValue("action", out var action) ? action : url.ToString()));
                else if (m.Groups[4].Success)
                    AddField(attributes, Label(html, attributes));
                else if (tag == "title")
                    _title = text;
                else if (tag == "button")
                    _parts.Add(w => w.Item("<" + text + ">", new ScreenItem { Tap = Submit }));
                else if (tag == "a" && attributes.TryGetValue("href", out var href))
                {
                    var target = new Uri(url, WebUtility.HtmlDecode(href));
                    _parts.Add(w => w.Item("<" + text + ">", new ScreenItem { Tap = () => Follow(target) }));
                }
                else if (inner.Contains("<input") || inner.Contains("<button") || inner.Contains("<a "))
                    Read(url, inner);
                else if (tag != "label")
                    _parts.Add(w => w.Line(text));
            }
        }

        private static string Label(string html, Dictionary<string, string> input)
        {
            if (!input.TryGetValue("id", out var id))
                return null;
            var label = Regex.Match(html, "<label[^>]*for=\"" + Regex.Escape(id) + "\"[^>]*>(.*?)</label>", RegexOptions.Singleline);
            return label.Success ? WebUtility.HtmlDecode(Regex.Replace(label.Groups[1].Value, "<[^>]*>", string.Empty)).Trim() : null;
        }

        private void AddField(Dictionary<string, string> attributes, string label)
        {
            if (!attributes.TryGetValue("name", out var name))
                return;
            attributes.TryGetValue("type", out var type);
            var index = _fields.Count;
            _fields.Add(new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(attributes.TryGetValue("value", out var value) ? value : string.Empty)));
            if (type == "hidden")
                return;
            _parts.Add(w =>
            {
                var current = _fields[index].Value;
                var shown = type == "password" ? new string('*', current.Length) : current;
                w.Item((label ?? name) + ": " + (shown.Length == 0 ? "____" : shown), new ScreenItem
                {
                    Type = text => _fields[index] = new KeyValuePair<string, string>(name, text),
                });
            });
        }

        private void Submit() => Navigate(HttpMethod.Post, _action, new FormUrlEncodedContent(_fields));

        private void Follow(Uri target)
        {
            if (target.Scheme != Uri.UriSchemeHttp && target.Scheme != Uri.UriSchemeHttps)
                _leave(target);
            else
                Navigate(HttpMethod.Get, target, null);
        }

        private static Dictionary<string, string> Attributes(string text) =>
            Attribute.Matches(text).Cast<Match>().GroupBy(a => a.Groups[1].Value.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First().Groups[2].Value);
    }
}
