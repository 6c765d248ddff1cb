// The stand-in phone (no Android counterpart to stand in for beyond the phone itself): reads its settings,
// "installs" the Android head, launches the activity marked MainLauncher as Android would and passes what the
// person types to the screen, printing the screen after each command and again whenever what it shows changes
// by itself.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Android.App;
using StandIn.Phone;
using Xamarin.Essentials;

namespace StandIn.Device
{
    public static class Program
    {
        private static readonly object Gate = new object();
        private static string _printed;
        private static bool _done;

        public static int Main()
        {
            var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "device.json")),
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
            var dataDirectory = settings.GetProperty("DataDirectory").GetString();
            if (!string.IsNullOrEmpty(dataDirectory))
                StandInDevice.DataDirectory = Path.GetFullPath(Environment.ExpandEnvironmentVariables(dataDirectory));
            var culture = new CultureInfo(settings.GetProperty("Culture").GetString());
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;

            var server = new Uri(settings.GetProperty("Server").GetString());
            var started = !Answers(server);
            if (started)
                StandIn.Server.StandInServer.Start(server.Port);
            IxraTia.Sante.Commons.Settings.ApiUrl = new Uri(server, "adp/v1").ToString();
            IxraTia.Sante.Commons.Settings.EmbarkUrl = new Uri(server, "tenant").ToString();

            var app = Assembly.Load("IxraTia.Sante.Droid");
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Console.WriteLine("Stand-in phone: data in " + StandInDevice.DataDirectory + ", language " + culture.Name + ", server " + server
                + (started ? " (none answered: started by the phone, it stops with the phone; start it first with dotnet run --project stubs/Server to keep it)" : string.Empty)
                + ". Type help for the commands.");

            using (var screen = Screen.Launch(launcher))
            {
                Show(screen.Render());
                new Thread(() => Follow(screen)) { IsBackground = true, Name = "display" }.Start();
                string line;
                while (!screen.IsClosed && (line = Console.ReadLine()) != null)
                {
                    lock (Gate)
                    {
                        try
                        {
                            screen.Do(line);
                        }
                        catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException || ex is TimeoutException)
                        {
                            Console.WriteLine("? " + ex.Message);
                        }
                        Console.WriteLine();
                        Show(screen.Render());
                    }
                }
                lock (Gate)
                    _done = true;
            }
            return 0;
        }

        private static void Show(string screen)
        {
            Console.WriteLine(screen);
            _printed = screen;
        }

        /// <summary>
        /// The display shows what the app shows without being asked: what the screen would show is printed again,
        /// once, when it differs from what was printed last and has stayed so for a moment (work in flight ended,
        /// a page or popup came).
        /// </summary>
        private static void Follow(Screen screen)
        {
            string seen = null;
            while (true)
            {
                Thread.Sleep(250);
                lock (Gate)
                {
                    if (_done)
                        return;
                    string now;
                    try
                    {
                        now = screen.Render();
                    }
                    catch (TimeoutException)
                    {
                        continue;
                    }
                    if (now != _printed && now == seen)
                    {
                        Console.WriteLine();
                        Show(now);
                    }
                    seen = now;
                }
            }
        }

        private static bool Answers(Uri server)
        {
            try
            {
                using (var http = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(2) })
                    http.GetAsync(server).GetAwaiter().GetResult();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
