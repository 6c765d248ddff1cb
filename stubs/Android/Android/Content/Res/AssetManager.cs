// Stand-in for Android.Content.Res.AssetManager (Mono.Android): the app's assets. The stand-in screen draws no
// glyphs or pages, so fonts are taken by name (see Android.Graphics.Typeface).
namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
    }
}
