using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using IxraTia.Sante.Droid;
using Microsoft.AspNetCore.Builder;
using StandIn.Phone;
using Xamarin.Essentials;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>
    /// A fresh stand-in phone for each test, with the app pointed at one stand-in server for the whole run
    /// (started before any test, as the phone does, so the app's services see its addresses).
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        public static WebApplication Server { get; private set; }

        /// <summary>The server's state; lock its Gate while reading or changing it.</summary>
        protected static StandIn.Server.Store Store => (StandIn.Server.Store)Server.Services.GetService(typeof(StandIn.Server.Store));

        private readonly string _phone = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

        [ModuleInitializer]
        internal static void StartServer()
        {
            Server = StandIn.Server.StandInServer.Start(0);
            var url = new Uri(Server.Urls.First());
            Commons.Settings.ApiUrl = new Uri(url, "adp/v1").ToString();
            Commons.Settings.EmbarkUrl = new Uri(url, "tenant").ToString();
        }

        protected PhoneTest()
        {
            StandInDevice.DataDirectory = _phone;
            Plugin.Fingerprint.DeviceCredential.Answer = true;
            Xamarin.Forms.RootCheck.RootCheck.Rooted = false;
        }

        public virtual void Dispose()
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = _culture;
            if (Directory.Exists(_phone))
                Directory.Delete(_phone, true);
        }

        /// <summary>
        /// A member of the test's own on the server: Bruno's membership (beneficiary DURAND BRUNO) in English,
        /// changed as the test asks; gives the e-mail of its new account (password secret1).
        /// </summary>
        protected static string NewMember(Action<System.Text.Json.Nodes.JsonObject> change)
        {
            var store = Store;
            var id = "9" + Guid.NewGuid().ToString("N").Substring(0, 8);
            lock (store.Gate)
            {
                var member = store.Members.First(m => StandIn.Server.Store.Str(m["Id"]) == "200318").DeepClone().AsObject();
                member["Id"] = id;
                member["Personne"]["CodeLangue"] = "ENG";
                member["AdhesionsListe"]["Adhesion"][0]["AdhesionDetails"]["IdInterneAdherent"] = id;
                change(member);
                store.Members.Add(member);
                store.Accounts.Add(new StandIn.Server.Account { Id = Guid.NewGuid().ToString(), Email = id + "@example.com", Password = "secret1", MemberId = id });
            }
            return id + "@example.com";
        }

        protected static Screen Launch(string deviceCulture = "en-US")
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(deviceCulture);
            return Screen.Launch(typeof(MainActivity));
        }

        /// <summary>Launches, closes the first-connection popup for good, signs in and waits for the dashboard.</summary>
        protected static Screen SignIn(string email, string password, string deviceCulture = "en-US")
        {
            Preferences.Set("showInfoFirstConnectionPopup", false);
            var screen = Launch(deviceCulture);
            Tap(screen, "<Log in>");
            SignInInBrowser(screen, email, password);
            Assert.True(screen.WaitFor("---- DashboardView ----", TimeSpan.FromSeconds(30)), screen.Render());
            return screen;
        }

        protected static void SignInInBrowser(Screen screen, string email, string password)
        {
            Assert.True(screen.WaitFor("---- Browser", TimeSpan.FromSeconds(30)), screen.Render());
            Assert.True(screen.WaitFor("<Sign in>", TimeSpan.FromSeconds(30)), screen.Render());
            screen.Do("type " + Number(screen, "E-mail") + " " + email);
            screen.Do("type " + Number(screen, "Password") + " " + password);
            Tap(screen, "<Sign in>");
        }

        /// <summary>The number of the first usable thing on the screen whose line holds the text.</summary>
        protected static int Number(Screen screen, string text)
        {
            var shown = screen.Render();
            var line = shown.Split('\n').FirstOrDefault(l => l.Contains(text) && Regex.IsMatch(l, @"\[\d+\]"));
            Assert.True(line != null, "No [N] " + text + " on the screen:\n" + shown);
            return int.Parse(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value);
        }

        protected static void Tap(Screen screen, string text) => screen.Do("tap " + Number(screen, text));
    }
}
