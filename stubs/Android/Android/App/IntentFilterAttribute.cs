// Stand-in for Android.App.IntentFilterAttribute (Mono.Android): the intents an activity takes. The stand-in
// phone starts the activity whose filter has the intent's action and its address's scheme.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }
}
