// Stand-in for the renderers of Xamarin.Forms' Android platform: ElementChangedEventArgs, ViewRenderer<TView,
// TNativeView> and the Label, Entry and WebView renderers. A renderer is handed its element (SetElement, as the
// platform does), makes its native view (Control) and keeps it in step with the element; the stand-in screen
// prints that native view.
using System.ComponentModel;
using Android.Content;
using StandIn.Phone;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : System.EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IScreenRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = (TView)element;
            if (Element != null)
                Element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        void IScreenRenderer.Print(ScreenWriter screen) => Print(screen);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName && Control != null)
                Control.Enabled = Element.IsEnabled;
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            Control.Enabled = Element.IsEnabled;
            RemoveAllViews();
            AddView(control);
        }
    }

    /// <summary>The legacy Label renderer: a TextView with the label's text.</summary>
    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new global::Android.Widget.TextView(Context));
            // Only Text is copied, and FormattedText is not used. Forms' Android LabelRenderer
            // also applies the label's formatted text, colors, font and alignment to the TextView.
            Control.Text = Element.Text;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName)
                Control.Text = Element.Text;
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context)
        {
        }
    }

    /// <summary>An EditText with the entry's text and placeholder; what a person types goes to the entry.</summary>
    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
            {
                SetNativeControl(new FormsEditText(Context));
                Control.Typed += text => Element.Text = text;
            }
            Control.Text = Element.Text;
            Control.Hint = Element.Placeholder;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only Text and Placeholder follow the entry here. Forms' Android EntryRenderer also
            // updates the EditText for IsPassword, the keyboard, colors, font and other entry
            // properties.
            if (e.PropertyName == Entry.TextProperty.PropertyName)
                Control.Text = Element.Text;
            else if (e.PropertyName == Entry.PlaceholderProperty.PropertyName)
                Control.Hint = Element.Placeholder;
        }
    }

    /// <summary>A native WebView that loads the element's address (its Source) when set.</summary>
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
                return;
            if (Control == null)
                SetNativeControl(new global::Android.Webkit.WebView(Context));
            Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
                Load();
        }

        private void Load()
        {
            // Sources other than a URL, such as an HtmlWebViewSource, load nothing in this stub.
            // Forms' Android WebViewRenderer loads HTML sources too.
            if (Element.Source is UrlWebViewSource source && source.Url != null)
                Control.LoadUrl(source.Url);
        }
    }
}
