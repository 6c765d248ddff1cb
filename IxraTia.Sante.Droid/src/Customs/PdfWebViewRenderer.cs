/*
 * Shows a local PDF file in the WebView by loading the pdf.js viewer bundled in the app assets,
 * with the file path as its query parameter. Loading happens when the element is attached and
 * again whenever Url changes.
 */
using System.ComponentModel;
using System.Net;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Customs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PdfWebView), typeof(PdfWebViewRenderer))]
namespace IxraTia.Sante.Droid.Customs
{
    public class PdfWebViewRenderer : WebViewRenderer
    {
        public PdfWebViewRenderer(Android.Content.Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            PdfWebView pdfWebView = Element as PdfWebView;

            // Only a path that exists on the device is loaded; a missing file or a remote URL
            // leaves the WebView untouched.
            if (e.NewElement != null && System.IO.File.Exists(pdfWebView.Url))
            {
                // The viewer page runs from a file URL and reads the PDF through another file URL,
                // which needs these settings.
                Control.Settings.AllowFileAccess = true;
                Control.Settings.AllowFileAccessFromFileURLs = true;
                Control.Settings.AllowUniversalAccessFromFileURLs = true;
                Control.LoadUrl("file:///android_asset/pdfjs/web/viewer.html?file=" + WebUtility.UrlEncode(pdfWebView.Url));
            }
        }

        // A file written after the page shows (downloaded on the page) is loaded when Url names it.
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Replays the attach path with the same element as both old and new, so the existence
            // check and the load above run again.
            if (e.PropertyName == PdfWebView.UrlProperty.PropertyName)
                OnElementChanged(new ElementChangedEventArgs<WebView>(Element, Element));
        }
    }
}
