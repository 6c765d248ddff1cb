/*
 * WebView carrying a bindable Uri string, plus start and finish loading events that other code
 * raises through InvokeStarted and InvokeCompleted.
 */
using System;
using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    public class MsxWebView : WebView
    {
        /// <summary>
        /// No change handler is registered, so setting Uri runs no code in this class.
        /// </summary>
        public static readonly BindableProperty UriProperty = BindableProperty.Create(propertyName: "Uri",
            returnType: typeof(string),
            declaringType: typeof(MsxWebView),
            defaultValue: default(string),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: null);

        public event EventHandler LoadingStart;
        public event EventHandler LoadingFinished;

        public string Uri
        {
            get { return (string)(this.GetValue(UriProperty)); }
            set { SetValue(UriProperty, value); }
        }

        /// <summary>
        /// Raises LoadingFinished with null event args, and does nothing when no handler is
        /// attached.
        /// </summary>
        public void InvokeCompleted()
        {
            LoadingFinished?.Invoke(this, null);
        }

        public void InvokeStarted()
        {
            LoadingStart?.Invoke(this, null);
        }

        public ShouldTrustCertificate ShouldTrustUnknownCertificate { get; set; }
    }
}
