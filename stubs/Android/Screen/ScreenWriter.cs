// Part of the stand-in phone's screen (no Android counterpart): the text of one screenful and the things on it
// a person can use, numbered [1], [2]... in the order they are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn.Phone
{
    /// <summary>Something a person can use; the commands that fit it are set.</summary>
    public sealed class ScreenItem
    {
        public Action Tap { get; set; }
        public Action<string> Type { get; set; }
        public Action<int> Pick { get; set; }
        public Action Toggle { get; set; }
    }

    public sealed class ScreenWriter
    {
        private readonly List<string> _lines = new List<string>();
        private readonly List<ScreenItem> _items;

        public ScreenWriter() : this(new List<ScreenItem>())
        {
        }

        private ScreenWriter(List<ScreenItem> items)
        {
            _items = items;
        }

        /// <summary>Whether what is printed now can be used (false under a popup or an alert).</summary>
        public bool Usable { get; set; } = true;

        public IReadOnlyList<ScreenItem> Items => _items;

        public IReadOnlyList<string> Lines => _lines;

        /// <summary>Prints text; each of its lines on a line of its own.</summary>
        public void Line(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
            foreach (var line in text.Replace("\r", string.Empty).Split('\n'))
                if (!string.IsNullOrWhiteSpace(line))
                    _lines.Add(line.TrimEnd());
        }

        /// <summary>Prints a usable thing as "[n] text" (just the text when nothing can be used).</summary>
        public void Item(string text, ScreenItem item)
        {
            var number = Number(item);
            Line(number == 0 ? text : "[" + number + "] " + text);
        }

        /// <summary>Takes the next number for the item, or 0 when nothing can be used or the item does nothing.</summary>
        public int Number(ScreenItem item)
        {
            if (!Usable || item == null)
                return 0;
            _items.Add(item);
            return _items.Count;
        }

        /// <summary>A writer for a part of the screen: it numbers on from this one and is added with Append.</summary>
        public ScreenWriter Part() => new ScreenWriter(_items) { Usable = Usable };

        /// <summary>Adds the lines of a part, indented.</summary>
        public void Append(ScreenWriter part, int indent = 0)
        {
            var prefix = new string(' ', indent);
            _lines.AddRange(part._lines.Select(l => prefix + l));
        }

        public override string ToString() => string.Join("\n", _lines);
    }
}
