// Stand-in for Android.Content.ActivityFlags (Mono.Android): flags of an intent (values as in Android).
using System;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
    }
}
