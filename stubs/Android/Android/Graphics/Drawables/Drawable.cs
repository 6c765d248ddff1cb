// Stand-in for Android.Graphics.Drawables.Drawable, ShapeDrawable and Drawables.Shapes.Shape/RectShape
// (Mono.Android): a view's background, here a shape with its paint.
using Android.Graphics.Drawables.Shapes;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable(Shape s)
        {
            Shape = s;
        }

        internal Shape Shape { get; }

        public Paint Paint { get; } = new Paint();
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
    }

    public class RectShape : Shape
    {
    }
}
