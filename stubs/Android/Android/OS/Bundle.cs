// Stand-in for Android.OS.Bundle (Mono.Android): the saved state handed to an activity; the stand-in phone
// starts every activity fresh, so it hands none.
namespace Android.OS
{
    public class Bundle
    {
    }
}
