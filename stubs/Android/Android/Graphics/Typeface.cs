// Stand-in for Android.Graphics.Typeface, TypefaceStyle and Paint (Mono.Android): fonts by their asset name
// (the stand-in screen prints text without glyphs) and the paint of a drawable.
namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
    }

    public sealed class Typeface : Java.Lang.Object
    {
        private Typeface(string asset)
        {
            Asset = asset;
        }

        internal string Asset { get; }

        public static Typeface CreateFromAsset(Content.Res.AssetManager mgr, string path) => new Typeface(path);
    }

    public class Paint : Java.Lang.Object
    {
        public int Alpha { get; set; } = 255;

        internal Style PaintStyle { get; private set; } = Style.Fill;

        public void SetStyle(Style style) => PaintStyle = style;

        public sealed class Style : Java.Lang.Object
        {
            private Style()
            {
            }

            public static Style Fill { get; } = new Style();
            public static Style Stroke { get; } = new Style();
        }
    }
}
