// Stand-in for Android.Runtime.ResourceIdManager and ResourceDesignerAttribute (Mono.Android): the app's
// Resource ids are aapt's numbers compiled in, so there is nothing to update; the attribute names the app's
// Resource class (Android.Content.Res.Resources reads it).
using System;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }
}
