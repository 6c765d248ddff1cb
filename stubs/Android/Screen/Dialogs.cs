// Part of the stand-in phone's screen, in place of the alert dialogs of Forms' Android platform: the alerts,
// action sheets and prompts that pages ask for through Forms' messaging (Page.AlertSignalName...), and the
// item lists of Android's AlertDialog.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn.Phone
{
    internal sealed class Dialogs
    {
        private readonly List<Dialog> _open = new List<Dialog>();

        public Dialogs()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
            {
                var dialog = new Dialog { Title = args.Title, Message = args.Message, Cancel = () => args.SetResult(false) };
                if (args.Accept != null)
                    dialog.Buttons.Add(Button(dialog, args.Accept, () => args.SetResult(true)));
                if (args.Cancel != null)
                    dialog.Buttons.Add(Button(dialog, args.Cancel, () => args.SetResult(false)));
                Open(dialog);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) =>
            {
                var dialog = new Dialog { Title = args.Title, Cancel = () => args.SetResult(null) };
                foreach (var label in (args.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null))
                    dialog.Buttons.Add(Button(dialog, label, () => args.SetResult(label)));
                if (args.Destruction != null)
                    dialog.Buttons.Add(Button(dialog, args.Destruction, () => args.SetResult(args.Destruction)));
                if (args.Cancel != null)
                    dialog.Buttons.Add(Button(dialog, args.Cancel, () => args.SetResult(args.Cancel)));
                Open(dialog);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) =>
            {
                // The prompt's MaxLength and Keyboard are not applied here, so any text can be
                // typed. Forms' Android prompt limits its input field with them.
                var dialog = new Dialog { Title = args.Title, Message = args.Message, Text = args.InitialValue ?? string.Empty, Placeholder = args.Placeholder, Cancel = () => args.SetResult(null) };
                dialog.Buttons.Add(Button(dialog, args.Accept, () => args.SetResult(dialog.Text)));
                dialog.Buttons.Add(Button(dialog, args.Cancel, () => args.SetResult(null)));
                Open(dialog);
            });
        }

        /// <summary>A dialog with a list of items (an Android AlertDialog); the back key cancels it.</summary>
        public void ShowItems(string[] items, Action<int> click, Action cancel)
        {
            var dialog = new Dialog { Cancel = cancel };
            for (var i = 0; i < items.Length; i++)
            {
                var which = i;
                dialog.Buttons.Add(Button(dialog, items[i], () => click(which)));
            }
            Open(dialog);
        }

        public bool IsOpen
        {
            get { lock (_open) return _open.Count > 0; }
        }

        /// <summary>Prints the open dialogs; only the top one can be used.</summary>
        public void Print(ScreenWriter w)
        {
            List<Dialog> open;
            lock (_open)
                open = _open.ToList();
            foreach (var dialog in open)
            {
                w.Usable = dialog == open.Last();
                w.Line("---- alert ----");
                w.Line(dialog.Title);
                w.Line(dialog.Message);
                if (dialog.Text != null)
                    w.Item("entry: " + (dialog.Text.Length > 0 ? "\"" + dialog.Text + "\"" : "(" + dialog.Placeholder + ")"), new ScreenItem { Type = text => dialog.Text = text });
                foreach (var button in dialog.Buttons)
                    w.Item("<" + button.Key + ">", new ScreenItem { Tap = button.Value });
            }
        }

        /// <summary>The back key cancels the top dialog; false when none is open.</summary>
        public bool Back()
        {
            Dialog top;
            lock (_open)
                top = _open.LastOrDefault();
            if (top == null)
                return false;
            Close(top);
            top.Cancel();
            return true;
        }

        public void Unsubscribe()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        }

        private KeyValuePair<string, Action> Button(Dialog dialog, string label, Action result) =>
            new KeyValuePair<string, Action>(label, () =>
            {
                Close(dialog);
                result();
            });

        private void Open(Dialog dialog)
        {
            lock (_open)
                _open.Add(dialog);
        }

        private void Close(Dialog dialog)
        {
            lock (_open)
                _open.Remove(dialog);
        }

        private sealed class Dialog
        {
            public string Title;
            public string Message;
            public string Text;
            public string Placeholder;
            public Action Cancel;
            public readonly List<KeyValuePair<string, Action>> Buttons = new List<KeyValuePair<string, Action>>();
        }
    }
}
