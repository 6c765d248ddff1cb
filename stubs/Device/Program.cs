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
            var settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json")),
                new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement;
            var dataDirectory = settings.GetProperty("DataDirectory").GetString();
            if (!string.IsNullOrEmpty(dataDirectory))
                StandInDevice.DataDirectory = Path.GetFullPath(Environment.ExpandEnvironmentVariables(dataDirectory));
            var culture = new CultureInfo(settings.GetProperty("Culture").GetString());
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;

            var app = Assembly.Load("IxraTia.Sante.Droid");
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Console.WriteLine("Stand-in phone: data in " + StandInDevice.DataDirectory + ", language " + culture.Name + ". Type help for the commands.");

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
    }
}
