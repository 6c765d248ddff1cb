// Stand-in for Android.Widget.TextView and EditText (Mono.Android): a text on the screen, and a field a
// person types into (the stand-in screen's "type N text").
using System;
using Android.Content;
using Android.Graphics;
using StandIn.Phone;

namespace Android.Widget
{
    public class TextView : Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public Typeface Typeface { get; set; }

        internal bool SelectAllOnFocus { get; private set; }

        /// <summary>
        /// Spans are dropped here whatever the buffer type, since only the plain string is kept;
        /// Android keeps a Spanned's styling.
        /// </summary>
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();

        /// <summary>
        /// The style is ignored here; Android applies it, faking bold or italic when the typeface
        /// lacks that style.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;

        public void SetSelectAllOnFocus(bool selectAllOnFocus) => SelectAllOnFocus = selectAllOnFocus;

        internal override void Print(ScreenWriter screen) => screen.Line(Text);

        public sealed class BufferType : Java.Lang.Object
        {
            private BufferType()
            {
            }

            public static BufferType Normal { get; } = new BufferType();
            public static BufferType Spannable { get; } = new BufferType();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public string Hint { get; set; }

        /// <summary>Raised with the text a person typed.</summary>
        internal event Action<string> Typed;

        internal override void Print(ScreenWriter screen) =>
            screen.Item("entry: " + (string.IsNullOrEmpty(Text) ? "(" + Hint + ")" : "\"" + Text + "\"") + (Enabled ? string.Empty : " (disabled)"),
                Enabled ? new ScreenItem { Type = text => { Text = text; Typed?.Invoke(text); } } : null);
    }
}
