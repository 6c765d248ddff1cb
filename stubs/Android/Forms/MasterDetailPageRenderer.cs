// Stand-in for Xamarin.Forms.Platform.Android.AppCompat.MasterDetailPageRenderer: the renderer of a
// master-detail (flyout) page. It is handed its page as the platform does; the page's menu and detail are
// pages of their own, which the stand-in screen prints, so it prints nothing itself.
using Android.Content;
using StandIn.Phone;

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class MasterDetailPageRenderer : global::Android.Views.ViewGroup, IScreenRenderer
    {
        public MasterDetailPageRenderer(Context context) : base(context)
        {
        }

        public VisualElement Element { get; private set; }

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(old, element);
        }

        void IScreenRenderer.Print(ScreenWriter screen)
        {
        }

        protected virtual void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
        }
    }
}
