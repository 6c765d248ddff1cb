// The stand-in phone's screen (no Android counterpart; it takes the place of the display and the touch
// screen): launches an activity as Android does, prints what the app shows as text and takes the commands a
// person types. Tests drive it the same way: Launch, Render, Do, WaitFor.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace StandIn.Phone
{
    public sealed class Screen : IDisposable
    {
        public const string Help =
            "tap N         tap [N]: a button, a row, anything tappable\n" +
            "type N text   type the text into the field [N]\n" +
            "pick N i      choose item i of the picker [N]\n" +
            "toggle N      turn the switch or check box [N] on or off\n" +
            "back          the phone's back key\n" +
            "help          this text\n" +
            "quit          close the app";

        private static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);

        private readonly UiThread _ui = new UiThread();
        private readonly List<KeyValuePair<string, string>> _outside = new List<KeyValuePair<string, string>>();
        private readonly List<Exception> _crashes = new List<Exception>();
        private readonly Dialogs _dialogs;
        private Activity _activity;
        private PagePrinter _printer;
        private IReadOnlyList<ScreenItem> _items = new List<ScreenItem>();
        private Page _shownRoot;
        private Page _shownPage;
        private int _crashesSeen;
        private string _notice;
        private TextBrowser _browser;

        /// <summary>The phone's screen while an app runs on it; it plays the system that starts activities.</summary>
        internal static Screen Current { get; private set; }

        private Screen()
        {
            _ui.Crashed += ex => { lock (_crashes) _crashes.Add(ex); };
            _dialogs = _ui.Invoke(() => new Dialogs(), Patience);
            StandInDevice.Showing += OnShowing;
        }

        /// <summary>The activity on the screen.</summary>
        public Activity Activity => _activity;

        /// <summary>True once the activity has finished (back from the first page, quit, FinishAffinity).</summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Starts the app's process with the activity as Android does: on a new UI thread (in the culture of the
        /// calling thread, the device's language) it creates the activity and calls OnCreate(null), OnStart and
        /// OnResume, then waits until the app is idle.
        /// </summary>
        public static Screen Launch(Type activityType)
        {
            var screen = new Screen();
            Current = screen;
            try
            {
                screen._ui.Invoke(() =>
                {
                    while (PopupNavigation.Instance.PopupStack.Count > 0)
                        PopupNavigation.Instance.RemovePageAsync(PopupNavigation.Instance.PopupStack.Last());
                    var activity = (Activity)System.Activator.CreateInstance(activityType);
                    screen._activity = activity;
                    screen._printer = new PagePrinter(new Renderers(activity));
                    screen.Run(activity, () => screen.IsClosed = true);
                }, Patience);
                screen.Settle();
                return screen;
            }
            catch
            {
                screen.Dispose();
                throw;
            }
        }

        /// <summary>What the screen shows now, as text; usable things are numbered [1], [2]...</summary>
        public string Render() => _ui.Invoke(Print, Patience);

        /// <summary>
        /// Does what a person does (tap N, type N text, pick N i, toggle N, back, help, quit) on the UI thread
        /// and waits until the app is idle. Throws for a command that does not fit the screen and when the app
        /// crashed meanwhile.
        /// </summary>
        public void Do(string command)
        {
            var words = (command ?? string.Empty).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0].ToLowerInvariant() : string.Empty;
            _notice = null;
            lock (_outside)
                _outside.Clear();
            switch (verb)
            {
                case "":
                    break;
                case "help":
                    _notice = Help;
                    break;
                case "quit":
                    _ui.Invoke(() => _activity.Finish(), Patience);
                    break;
                case "back":
                    _ui.Invoke(() =>
                    {
                        if (_browser != null)
                            _browser = null;
                        else if (!_dialogs.Back())
                            _activity.OnBackPressed();
                    }, Patience);
                    break;
                case "tap":
                case "type":
                case "pick":
                case "toggle":
                    _ui.Invoke(() => Use(verb, words), Patience);
                    break;
                default:
                    throw new ArgumentException("Unknown command \"" + verb + "\"; type help.");
            }
            Settle();
        }

        /// <summary>Renders again and again until the text shows (work in flight, e.g. HTTP, leaves the app idle).</summary>
        public bool WaitFor(string text, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (true)
            {
                _ui.WaitIdle(Patience);
                ThrowNewCrash();
                if (Render().Contains(text))
                    return true;
                if (DateTime.UtcNow >= end)
                    return false;
                System.Threading.Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            StandInDevice.Showing -= OnShowing;
            if (_activity != null && !_activity.IsFinishing)
            {
                try { Do("quit"); }
                catch (Exception) { }
            }
            try { _ui.Invoke(() => _dialogs.Unsubscribe(), Patience); }
            catch (Exception) { }
            _ui.Dispose();
        }

        private void Use(string verb, string[] words)
        {
            Print();
            if (words.Length < 2 || !int.TryParse(words[1], out var number) || number < 1 || number > _items.Count)
                throw new ArgumentException("There is no [" + (words.Length > 1 ? words[1] : string.Empty) + "] on the screen.");
            var item = _items[number - 1];
            var argument = words.Length > 2 ? words[2] : string.Empty;
            switch (verb)
            {
                case "tap" when item.Tap != null:
                    item.Tap();
                    break;
                case "type" when item.Type != null:
                    item.Type(argument);
                    break;
                case "pick" when item.Pick != null && int.TryParse(argument, out var index):
                    item.Pick(index);
                    break;
                case "toggle" when item.Toggle != null:
                    item.Toggle();
                    break;
                default:
                    throw new ArgumentException("[" + number + "] does not take \"" + verb + (verb == "pick" ? " N index" : string.Empty) + "\".");
            }
        }

        /// <summary>Waits until the app is idle, shows the result once (pages appear), waits again.</summary>
        private void Settle()
        {
            _ui.WaitIdle(Patience);
            ThrowNewCrash();
            Render();
            _ui.WaitIdle(Patience);
            ThrowNewCrash();
        }

        private void ThrowNewCrash()
        {
            lock (_crashes)
            {
                if (_crashes.Count == _crashesSeen)
                    return;
                var crash = _crashes[_crashesSeen];
                _crashesSeen = _crashes.Count;
                throw new InvalidOperationException("The app crashed: " + crash.GetType().Name + ": " + crash.Message, crash);
            }
        }

        private string Print()
        {
            var w = new ScreenWriter();
            if (IsClosed || _activity == null)
            {
                w.Line("(the app is closed)");
                return w.ToString();
            }
            if (_browser != null)
            {
                _browser.Print(w);
                _items = w.Items;
                return w.ToString();
            }
            var application = (_activity as FormsAppCompatActivity)?.FormsApplication;
            var root = application?.NavigationProxy.ModalStack.LastOrDefault() ?? application?.MainPage;
            var popups = PopupNavigation.Instance.PopupStack.ToList();
            PagePrinter.EnablePlatform(root);
            popups.ForEach(PagePrinter.EnablePlatform);
            Show(ref _shownRoot, root);
            Show(ref _shownPage, root == null ? null : PagePrinter.Leaf(root));

            w.Usable = popups.Count == 0 && !_dialogs.IsOpen;
            if (root != null)
                _printer.PrintRoot(root, w);
            foreach (var popup in popups)
            {
                w.Usable = popup == popups.Last() && !_dialogs.IsOpen;
                w.Line("---- popup " + popup.GetType().Name + " ----");
                if (popup.CloseWhenBackgroundIsClicked)
                    w.Item("(outside the popup)", new ScreenItem { Tap = () => popup.SendBackgroundClick() });
                _printer.PrintPage(popup, w, null);
            }
            _dialogs.Print(w);

            lock (_outside)
                foreach (var shown in _outside)
                {
                    w.Line("---- " + shown.Key + " ----");
                    w.Line(shown.Value);
                }
            lock (_crashes)
                foreach (var crash in _crashes)
                    w.Line("!! the app crashed: " + crash.GetType().Name + ": " + crash.Message);
            w.Line(_notice);
            _items = w.Items;
            return w.ToString();
        }

        /// <summary>A page that comes on screen appears; the one it replaces disappears.</summary>
        private static void Show(ref Page shown, Page page)
        {
            if (shown == page)
                return;
            shown?.SendDisappearing();
            shown = page;
            page?.SendAppearing();
        }

        /// <summary>
        /// Starts what an intent names, as the system does: a web address opens in the phone's browser, on top
        /// of the app; another one starts the app's activity whose IntentFilter has the action and the scheme,
        /// with the intent; anything else is shown as handed to an outside app.
        /// </summary>
        internal void StartActivity(Android.Content.Intent intent)
        {
            var scheme = intent.Data?.Scheme;
            if (intent.Action == Android.Content.Intent.ActionView && (scheme == "http" || scheme == "https"))
            {
                _ui.Post(() =>
                {
                    _browser = new TextBrowser(uri =>
                    {
                        _browser = null;
                        StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));
                    });
                    _browser.Open(intent.DataString);
                });
                return;
            }
            var target = _activity.GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(IntentFilterAttribute), false)
                .Cast<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action) && f.DataScheme != null && f.DataScheme == scheme));
            if (target == null)
            {
                StandInDevice.Show(intent.Action, intent.DataString);
                return;
            }
            _ui.Post(() =>
            {
                var activity = (Activity)System.Activator.CreateInstance(target);
                activity.Intent = intent;
                Run(activity, () => { });
            });
        }

        /// <summary>
        /// Takes an activity through OnCreate(null), OnStart and OnResume on the UI thread, and once it asks to
        /// be finished through OnPause, OnStop and OnDestroy, then calls destroyed.
        /// </summary>
        private void Run(Activity activity, Action destroyed)
        {
            activity.Finishing += () => _ui.Post(() =>
            {
                activity.PerformPause();
                activity.PerformStop();
                activity.PerformDestroy();
                destroyed();
            });
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
        }

        /// <summary>Shows a dialog with a list of items (Android's AlertDialog); a tap on one closes it and tells which.</summary>
        internal void ShowItems(string[] items, Action<int> click, Action cancel) => _dialogs.ShowItems(items, click, cancel);

        private void OnShowing(string app, string text)
        {
            lock (_outside)
                _outside.Add(new KeyValuePair<string, string>(app, text));
        }
    }
}
