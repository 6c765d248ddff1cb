// Stand-in for Android.Views.LayoutInflater (Mono.Android): builds the views of one of the app's layouts
// (Resources/layout/*.xml) by their element names: a view group with its children, a TextView with its id and
// text.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            XElement layout;
            using (var file = Resources.Open(resource))
                layout = XDocument.Load(file).Root;
            var view = Build(layout);
            root?.AddView(view);
            return root ?? view;
        }

        private View Build(XElement element)
        {
            View view;
            // Only TextView, LinearLayout and FrameLayout are built here, reading just the id and
            // a TextView's text; Android inflates any view class with all its attributes and
            // throws InflateException for one it cannot find.
            switch (element.Name.LocalName)
            {
                case "TextView":
                    view = new TextView(_context) { Text = (string)element.Attribute(AndroidNs + "text") };
                    break;
                case "LinearLayout":
                    view = new LinearLayout(_context);
                    break;
                case "FrameLayout":
                    view = new FrameLayout(_context);
                    break;
                default:
                    throw new InvalidOperationException("Binary XML file: error inflating class " + element.Name.LocalName);
            }
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
                view.Id = Resources.IdOf("id", id.Split('/').Last());
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }
}
