/*
 * Renders a CustomTeaserView as a FrameLayout that holds the inflated Teaser layout. Each element
 * change builds a new ShowTeaserView and sets it as the native control. Any exception during that
 * step or during inflation is dropped, which can leave no control or an empty frame.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Customs;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using IxraTia.Sante.ViewModels.Wrappers;

[assembly: ExportRenderer(typeof(CustomTeaserView), typeof(CustomTeaserViewRenderer))]
namespace IxraTia.Sante.Droid.Customs
{
    public class CustomTeaserViewRenderer : ViewRenderer<CustomTeaserView, ShowTeaserView>
    {
        ShowTeaserView _showCardView;
        readonly Context _context;

        public CustomTeaserViewRenderer(Context context)
            : base(context)
        {
            _context = context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<CustomTeaserView> e)
        {
            try
            {
                base.OnElementChanged(e);

                _showCardView = new ShowTeaserView(_context);
                SetNativeControl(_showCardView);
            }
            catch (Exception ex)
            {
            }
        }
    }
    public class ShowTeaserView : FrameLayout
    {
        public ShowTeaserView(Context context) : base(context)
        {
            try
            {
                // The context is cast to an Activity to use its layout inflater. A context that is
                // not an Activity throws here, and the frame stays empty.
                Android.Views.View view = ((Android.App.Activity)context).LayoutInflater.Inflate(Resource.Layout.Teaser, null);
                AddView(view);
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
