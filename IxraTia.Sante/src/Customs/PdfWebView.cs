using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    public class PdfWebView : WebView
    {
        /// <summary>
        /// The declaring type is string rather than PdfWebView; there is no change handler here:
        /// the renderer loads the file when Url changes.
        /// </summary>
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(propertyName: "Url",
           returnType: typeof(string),
           declaringType: typeof(string),
           defaultValue: null,
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: null);

        public string Url
        {
            get { return (string)(this.GetValue(UrlProperty)); }
            set { SetValue(UrlProperty, value); }
        }
    }
}
