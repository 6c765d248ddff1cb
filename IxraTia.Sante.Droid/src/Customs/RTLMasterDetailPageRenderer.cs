/*
 * Registers a renderer for the app's MasterDetailPage that adds nothing to the AppCompat
 * master-detail renderer; element changes go straight to the base class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;
using Android.Content;

[assembly: ExportRenderer(typeof(IxraTia.Sante.ViewModels.MasterDetailPage), typeof(IxraTia.Sante.Droid.Customs.RTLMasterDetailPageRenderer))]

namespace IxraTia.Sante.Droid.Customs
{
	public class RTLMasterDetailPageRenderer : MasterDetailPageRenderer
	{
		public RTLMasterDetailPageRenderer(Context context) : base(context)
        {

        }

		protected override void OnElementChanged(VisualElement oldElement, VisualElement newElement)
		{
			base.OnElementChanged(oldElement, newElement);
		}
	}
}
