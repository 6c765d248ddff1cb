/*
 * Restyles each CustomEntry's native text field on first attach. Focus selects all the text, the
 * default background is replaced by a fully transparent rectangular stroke, and the regular
 * Raleway font from the assets is applied.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(IxraTia.Sante.Customs.CustomEntry), typeof(IxraTia.Sante.Droid.Customs.LineEntryRenderer))]
namespace IxraTia.Sante.Droid.Customs
{
    public class LineEntryRenderer : EntryRenderer
    {
        public LineEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            // Leaves the control as it is when there is no native view or element, or when a
            // previous element existed. Styling therefore happens only on an attach from nothing.
            if (Control == null || Element == null || e.OldElement != null)
                return;

            if (e.OldElement == null)
                Control.SetSelectAllOnFocus(true);

            ShapeDrawable border = new ShapeDrawable(new RectShape());
            border.Paint.Alpha = 0;
            border.Paint.SetStyle(Paint.Style.Stroke);
            Control.SetBackground(border);

            Control.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "Raleway-Regular.ttf"), Android.Graphics.TypefaceStyle.Normal);
        }
    }
}
