/*
 * Shows an HtmlLabel's Text as parsed HTML in the native TextView, both when the element is
 * attached and whenever its Text property changes. Both paths use the flags overload of
 * Html.FromHtml on API 24 and above and the older single-argument form below that. Each path drops
 * any exception raised while parsing or setting the text.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(IxraTia.Sante.Customs.HtmlLabel), typeof(IxraTia.Sante.Droid.Customs.HtmlLabelRenderer))]

namespace IxraTia.Sante.Droid.Customs
{
    public class HtmlLabelRenderer : LabelRenderer
    {
        public HtmlLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // If anything here throws, the exception is dropped and the control keeps whatever
            // text the base renderer set.
            try
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    Control?.SetText(Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                }
                else
                {
                    Control?.SetText(Html.FromHtml(Element.Text), TextView.BufferType.Spannable);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            try
            {
                // Only Text changes are parsed again; other property changes go to the base
                // renderer alone.
                if (e.PropertyName == Label.TextProperty.PropertyName)
                {
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                    {
                        Control?.SetText(Html.FromHtml(Element.Text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                    }
                    else
                    {
                        Control?.SetText(Html.FromHtml(Element.Text), TextView.BufferType.Spannable);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
