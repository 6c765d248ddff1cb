// Stand-in for Android.Webkit's WebView with its settings, clients and callbacks, CookieManager and MimeTypeMap
// (Mono.Android). The stand-in phone has no web engine: a WebView remembers the address it loaded (telling its
// client the page started and finished, and handing a data: download to its Download handler) and the screen
// prints that address; for a viewer page given a local file (…?file=<path>) it prints the file, for a PDF with
// its page count.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using StandIn.Phone;

namespace Android.Webkit
{
    public class WebView : Views.View
    {
        private WebViewClient _client;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        public string Url { get; private set; }

        internal bool AcceptThirdPartyCookies { get; set; }

        public event EventHandler<DownloadEventArgs> Download;

        public void LoadUrl(string url)
        {
            if (url.StartsWith("data:application/octet-stream", StringComparison.Ordinal))
            {
                Download?.Invoke(this, new DownloadEventArgs(url));
                return;
            }
            Url = url;
            _client?.OnPageStarted(this, url, null);
            _client?.OnPageFinished(this, url);
        }

        public void SetWebViewClient(WebViewClient client) => _client = client;

        public void SetWebChromeClient(WebChromeClient client)
        {
        }

        /// <summary>There is no script engine: the script gives no value.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback) => resultCallback?.OnReceiveValue(null);

        internal override void Print(ScreenWriter screen)
        {
            screen.Line("(web page: " + Url + ")");
            var query = Url == null ? null : Regex.Match(Url, @"[?&]file=([^&]*)");
            var file = query != null && query.Success ? WebUtility.UrlDecode(query.Groups[1].Value) : null;
            if (file == null || !System.IO.File.Exists(file))
                return;
            var text = Encoding.Latin1.GetString(System.IO.File.ReadAllBytes(file));
            screen.Line(text.StartsWith("%PDF", StringComparison.Ordinal)
                ? "(pdf: " + file + ", " + Pages(text) + ")"
                : "(file: " + file + ")");
        }

        private static string Pages(string pdf)
        {
            var count = Regex.Matches(pdf, @"/Type\s*/Page\b").Count;
            return count + (count == 1 ? " page" : " pages");
        }
    }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
    }

    public class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    public sealed class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();

        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) => webview.AcceptThirdPartyCookies = accept;
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
        }

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

        public abstract class FileChooserParams : Java.Lang.Object
        {
            public abstract Intent CreateIntent();

            /// <summary>The files an activity gave back for a chooser; null when none was chosen.</summary>
            public static Android.Net.Uri[] ParseResult(int resultCode, Intent data) =>
                resultCode == (int)App.Result.Ok && data?.Data != null ? new[] { data.Data } : null;
        }
    }

    /// <summary>The MIME types of the file extensions the app handles.</summary>
    public sealed class MimeTypeMap : Java.Lang.Object
    {
        private static readonly string[,] Types =
        {
            { "pdf", "application/pdf" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "png", "image/png" },
            { "gif", "image/gif" }, { "txt", "text/plain" }, { "html", "text/html" }, { "zip", "application/zip" },
            { "doc", "application/msword" }, { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "xls", "application/vnd.ms-excel" }, { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string GetMimeTypeFromExtension(string extension) => Find(extension, 0, 1);

        internal string GetExtensionFromMimeType(string mimeType) => Find(mimeType, 1, 0);

        private static string Find(string value, int from, int to) =>
            Enumerable.Range(0, Types.GetLength(0)).Where(i => Types[i, from] == value).Select(i => Types[i, to]).FirstOrDefault();
    }
}
