// Stand-in for Android.Text.Html, FromHtmlOptions and ISpanned (Mono.Android): HTML turned into the text a
// TextView shows. As Android's legacy mode does: white space runs become one space, <br> a line break,
// block elements (p, div, headings, list items) stand on lines of their own, other tags go and entities are
// decoded.
using System.Net;
using System.Text.RegularExpressions;
using Java.Lang;

namespace Android.Text
{
    public interface ISpanned : ICharSequence
    {
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
    }

    public static class Html
    {
        public static ISpanned FromHtml(string source) => FromHtml(source, FromHtmlOptions.ModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags)
        {
            var text = Regex.Replace(source, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</?(p|div|h[1-6]|li|ul|ol|blockquote)(\s[^>]*)?>", "\n\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty));
            text = Regex.Replace(Regex.Replace(text, @" *\n *", "\n"), @"\n{3,}", "\n\n");
            return new Spanned(text.Trim());
        }

        private sealed class Spanned : Object, ISpanned
        {
            private readonly string _text;

            public Spanned(string text)
            {
                _text = text;
            }

            public override string ToString() => _text;
        }
    }
}
