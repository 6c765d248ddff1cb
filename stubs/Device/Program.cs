// The stand-in phone (no Android counterpart to stand in for beyond the phone itself): reads its settings,
// "installs" the Android head, launches the activity marked MainLauncher as Android would and passes what the
// person types to the screen, printing the screen after each command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Android.App;
using StandIn.Phone;
using Xamarin.Essentials;

namespace StandIn.Device
{
    public static class Program
    {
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
            if (!Answers(server))
                StandIn.Server.StandInServer.Start(server.Port);
            IxraTia.Sante.Commons.Settings.ApiUrl = new Uri(server, "adp/v1").ToString();
            IxraTia.Sante.Commons.Settings.EmbarkUrl = new Uri(server, "tenant").ToString();

            var app = Assembly.Load("IxraTia.Sante.Droid");
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Console.WriteLine("Stand-in phone: data in " + StandInDevice.DataDirectory + ", language " + culture.Name + ", server " + server + ". Type help for the commands.");

            using (var screen = Screen.Launch(launcher))
            {
                Console.WriteLine(screen.Render());
                string line;
                while (!screen.IsClosed && (line = Console.ReadLine()) != null)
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
                    Console.WriteLine(screen.Render());
                }
            }
            return 0;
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
