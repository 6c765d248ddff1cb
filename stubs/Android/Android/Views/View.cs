// Stand-in for Android.Views.View and ViewGroup (Mono.Android): the native views, each able to print itself on
// the stand-in phone's screen (a view group prints its children).
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using StandIn.Phone;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public int Id { get; set; }

        public bool Enabled { get; set; } = true;

        public Drawable Background { get; private set; }

        public void SetBackground(Drawable background) => Background = background;

        /// <summary>This view or the first one inside it with the id; null when none has it.</summary>
        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>Writes what the view shows onto the stand-in phone's screen.</summary>
        internal virtual void Print(ScreenWriter screen)
        {
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child) => _children.Add(child);

        internal void RemoveAllViews() => _children.Clear();

        internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        internal override void Print(ScreenWriter screen) => _children.ForEach(c => c.Print(screen));
    }
}
