// Stand-in for Android.Content.Intent (Mono.Android): what an app asks the system to start. The stand-in phone
// opens web addresses in its text browser and hands other ones to the app's activity whose IntentFilter fits.
// It also carries the type, categories, flags and extras the app puts in it.
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        internal string Type { get; private set; }
        internal ActivityFlags Flags { get; private set; }
        internal List<string> Categories { get; } = new List<string>();
        internal Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent PutExtra(string name, IParcelable value) => Put(name, value);

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        /// <summary>An intent that lets the person choose the app that takes the target.</summary>
        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);

        private Intent Put(string name, object value)
        {
            Extras[name] = value;
            return this;
        }
    }
}
