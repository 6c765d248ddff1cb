using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using StandIn.Phone;
using StandIn.Server;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>Menu → My profile: the language, the e-mail address and the password.</summary>
    [Collection("Phone")]
    public class ProfileTests : PhoneTest
    {

        // What a test changed on the shared server, put back when it ends.
        private readonly List<Action> _undo = new List<Action>();

        public override void Dispose()
        {
            // Network access is switched back on first because the refusal test turns it off
            // partway through; if that test failed, later tests in the collection would otherwise
            // run offline.
            StandInDevice.NetworkAccess = NetworkAccess.Internet;
            // The undo actions run in list order under a single lock. The refusal test inserts its
            // undos at the front, so they run before the restore queued by Keep.
            lock (Store.Gate)
                _undo.ForEach(undo => undo());
            base.Dispose();
        }

        private void Keep(string email)
        {
            lock (Store.Gate)
            {
                // The account and person nodes are captured as references, so the undo still
                // reaches them after the e-mail test changes the address and the old address no
                // longer finds the account.
                var account = Store.AccountByEmail(email);
                var person = Store.MemberOf(account)["Personne"];
                // The current values are copied into locals now. The lambda writes back these
                // snapshots rather than reading the store again when it runs.
                var (language, contact, password) = (Store.Str(person["CodeLangue"]), Store.Str(person["Adresse"]["Email"]), account.Password);
                _undo.Add(() =>
                {
                    (account.Email, account.Password) = (email, password);
                    person["CodeLangue"] = language;
                    person["Adresse"]["Email"] = contact;
                });
            }
        }

        /// <summary>
        /// The null-conditional index returns null instead of throwing when MemberOf gives null.
        /// The e-mail test also applies ?. to the result.
        /// </summary>
        private static JsonNode Person(string email) => Store.MemberOf(Store.AccountByEmail(email))?["Personne"];

        /// <summary>From the dashboard (closing a popup left on it) to the profile entry; the menu is in the member's language.</summary>
        private static void OpenProfile(Screen screen, string profile, string entry)
        {
            // A popup left on the dashboard after sign-in is closed first, so that the taps below
            // land on the menu.
            if (screen.Render().Contains("---- popup"))
                Tap(screen, "(image closeblanc)");
            Tap(screen, "(image menubleu)");
            Tap(screen, profile);
            // The entry is tapped only after the profile menu view appears, because its labels
            // exist only on that view.
            Assert.True(screen.WaitFor("---- MyProfileMenuView ----", TimeSpan.FromSeconds(10)), screen.Render());
            Tap(screen, entry);
        }

        /// <summary>Opacities of the French and English flags on the language screen.</summary>
        private static (double Fr, double En) Flags()
        {
            // This local recursive walk yields each element and then all of its logical
            // descendants, depth first, so flag images nested anywhere under the main page are
            // found.
            IEnumerable<Element> All(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(All));
            var flags = All(Application.Current.MainPage).OfType<Image>().ToList();
            // Last takes the final matching image in walk order and throws if no flag is present.
            // The chosen language's flag is fully opaque, and the other flag is dimmed to 0.3.
            return (flags.Last(i => (i.Source as FileImageSource)?.File == "fr.png").Opacity, flags.Last(i => (i.Source as FileImageSource)?.File == "en.jpg").Opacity);
        }

        private static void Until(Func<bool> done, Screen screen)
        {
            // Until polls the condition every 100 ms for up to 20 s.
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!done() && DateTime.UtcNow < end)
                System.Threading.Thread.Sleep(100);
            // The condition is evaluated once more after the loop, so a condition that became true
            // right at the deadline still passes. The rendered screen is the failure message.
            Assert.True(done(), screen.Render());
        }

        [Fact]
        public void ChangingTheLanguageStoresItAndSwitchesTheScreens()
        {
            Keep("bruno@example.com");
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                OpenProfile(screen, "Mon profil", "Ma langue");
                Assert.True(screen.WaitFor("Choisissez votre langue", TimeSpan.FromSeconds(10)), screen.Render());
                // The account starts in French, so the French flag is at 1 and the English flag is
                // at 0.3.
                Assert.Equal((1, 0.3), Flags());

                Tap(screen, "(image en.jpg)");
                Assert.True(screen.WaitFor("Your language has been changed.", TimeSpan.FromSeconds(20)), screen.Render());
                Assert.Contains("Choose your language", screen.Render());
                Assert.Equal((0.3, 1), Flags());
                // The new code is stored in two places: the device preference "language" and the
                // server's person record.
                Assert.Equal("ENG", Preferences.Get("language", string.Empty));
                lock (Store.Gate)
                    Assert.Equal("ENG", Store.Str(Person("bruno@example.com")["CodeLangue"]));

                // Popups are closed until none remains, because any popup would cover the menu
                // button.
                while (screen.Render().Contains("---- popup"))
                    Tap(screen, "(image closeblanc)");
                Tap(screen, "(image menubleu)");
                Assert.Contains("Log out", screen.Render());
                Assert.Contains("My reimbursements", screen.Render());
            }
        }

        [Fact]
        public void WithTwoMembershipsTheChangeWaitsForTheConfirmationAndCancelLeavesTheLanguage()
        {
            Keep("alice@example.com");
            // The language is forced to English after Keep, so the undo still restores the
            // original value. The app then starts in English and the test switches it to French.
            lock (Store.Gate)
                Person("alice@example.com")["CodeLangue"] = "ENG";
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                OpenProfile(screen, "My profile", "My language");
                Tap(screen, "(image fr.png)");
                Assert.True(screen.WaitFor("Do you confirm the change?", TimeSpan.FromSeconds(20)), screen.Render());
                Tap(screen, "Cancel");
                // Cancel sends nothing, so there is no text to wait for. A fixed pause gives the
                // app time to show any popup before the test asserts that none appeared.
                System.Threading.Thread.Sleep(1000);
                Assert.DoesNotContain("---- popup", screen.Render());
                Assert.Equal((0.3, 1), Flags());
                lock (Store.Gate)
                    Assert.Equal("ENG", Store.Str(Person("alice@example.com")["CodeLangue"]));

                Tap(screen, "(image fr.png)");
                Assert.True(screen.WaitFor("Do you confirm the change?", TimeSpan.FromSeconds(20)), screen.Render());
                Tap(screen, "Confirm");
                Assert.True(screen.WaitFor("Votre langue a bien été modifiée.", TimeSpan.FromSeconds(20)), screen.Render());
                Assert.Equal("FRA", Preferences.Get("language", string.Empty));
                lock (Store.Gate)
                    Assert.Equal("FRA", Store.Str(Person("alice@example.com")["CodeLangue"]));
            }
        }

        [Fact]
        public void RefusedLanguageChangesShowTheirMessageAndTheSameLanguageOrNoNetworkSendsNothing()
        {
            Keep("bruno@example.com");
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                OpenProfile(screen, "Mon profil", "Ma langue");
                Assert.True(screen.WaitFor("Choisissez votre langue", TimeSpan.FromSeconds(10)), screen.Render());

                // The same language: no request, so no answer to show.
                Tap(screen, "(image fr.png)");
                // Tapping the current language sends no request and produces no text to wait for,
                // so a fixed pause is used.
                System.Threading.Thread.Sleep(1500);
                Assert.DoesNotContain("---- popup", screen.Render());

                StandInDevice.NetworkAccess = NetworkAccess.None;
                Tap(screen, "(image en.jpg)");
                // Contains is used instead of WaitFor because the no-connection message must
                // appear at once, without a request being made.
                Assert.Contains("Aucune connexion Internet", screen.Render());
                Tap(screen, "(image closeblanc)");
                StandInDevice.NetworkAccess = NetworkAccess.Internet;

                Account account;
                JsonNode person, membership;
                // The lookups run once under the lock. Single also asserts that this account has
                // exactly one membership, which is why its changes go through without a
                // confirmation prompt.
                lock (Store.Gate)
                    (account, person, membership) = (Store.AccountByEmail("bruno@example.com"), Person("bruno@example.com"),
                        Store.Memberships(Store.MemberOf(Store.AccountByEmail("bruno@example.com"))).Single()["AdhesionDetails"]);
                // Each entry breaks one piece of server data, gives the action that repairs it,
                // and gives the part of the French message the app is expected to show for that
                // refusal.
                var refusals = new (Action Change, Action Undo, string Message)[]
                {
                    (() => membership["IdInterneAdherent"] = "999999", () => membership["IdInterneAdherent"] = "200318", "votre demande n'a pas pu être traitée"),
                    (() => account.Email = "bruno.durand@example.org", () => account.Email = "bruno@example.com", "Votre compte n'a pas été trouvé"),
                    (() => person["Adresse"]["Email"] = "", () => person["Adresse"]["Email"] = "bruno@example.com", "déjà en cours de traitement"),
                    (() => person["CodeLangue"] = "ENG", () => person["CodeLangue"] = "FRA", "La langue ne peut pas être modifiée"),
                };
                foreach (var (change, undo, message) in refusals)
                {
                    lock (Store.Gate)
                        change();
                    // The undo is queued at the front before the tap. If the wait fails, Dispose
                    // still repairs the broken field, and it does so ahead of the Keep restore.
                    _undo.Insert(0, undo);
                    Tap(screen, "(image en.jpg)");
                    Assert.True(screen.WaitFor(message, TimeSpan.FromSeconds(20)), screen.Render());
                    Tap(screen, "(image closeblanc)");
                    // The data is repaired at once so that the next refusal runs against otherwise
                    // valid data. The queued copy of the undo runs again in Dispose and writes the
                    // same value.
                    lock (Store.Gate)
                        undo();
                    // A refused change must leave the language unchanged in the preference, on the
                    // flags and on the server.
                    Assert.Equal("FRA", Preferences.Get("language", string.Empty));
                    Assert.Equal((1, 0.3), Flags());
                    lock (Store.Gate)
                        Assert.Equal("FRA", Store.Str(person["CodeLangue"]));
                }
            }
        }

        [Fact]
        public void ChangingTheEmailChangesTheSignInNameAndTheContactEmail()
        {
            Keep("bruno@example.com");
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                OpenProfile(screen, "Mon profil", "Mon adresse e-mail");
                Assert.True(screen.WaitFor("---- Browser: Change my e-mail address", TimeSpan.FromSeconds(20)), screen.Render());
                // Number looks up the on-screen number of the field with this label, and "type"
                // writes text into that field.
                screen.Do("type " + Number(screen, "E-mail address") + " bruno@example.com");
                screen.Do("type " + Number(screen, "Password") + " bruno123");
                screen.Do("type " + Number(screen, "New e-mail address") + " bruno.durand@example.org");
                Tap(screen, "<Submit>");

                Assert.True(screen.WaitFor("---- MyProfileMenuView ----", TimeSpan.FromSeconds(20)), screen.Render());
                // The server's contact address may update after the view returns, so the test
                // polls. ?. covers the case where Person gives null because no member is found
                // under the new address yet.
                Until(() => { lock (Store.Gate) return Store.Str(Person("bruno.durand@example.org")?["Adresse"]["Email"]) == "bruno.durand@example.org"; }, screen);
                // The stored sign-in name, the preference "oauth_login", follows the new address.
                Assert.Equal("bruno.durand@example.org", Preferences.Get("oauth_login", string.Empty));
                // The old address no longer finds an account, which shows the sign-in address was
                // replaced rather than added.
                lock (Store.Gate)
                    Assert.Null(Store.AccountByEmail("bruno@example.com"));
            }
        }

        [Fact]
        public void ChangingThePasswordStoresTheNewOne()
        {
            Keep("bruno@example.com");
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                OpenProfile(screen, "Mon profil", "Mon mot de passe");
                Assert.True(screen.WaitFor("---- Browser: Change my password", TimeSpan.FromSeconds(20)), screen.Render());
                screen.Do("type " + Number(screen, "E-mail address") + " bruno@example.com");
                screen.Do("type " + Number(screen, "Current password") + " bruno123");
                screen.Do("type " + Number(screen, "New password") + " bruno456");
                Tap(screen, "<Submit>");

                Assert.True(screen.WaitFor("---- MyProfileMenuView ----", TimeSpan.FromSeconds(20)), screen.Render());
                // The account is still looked up by the original address because only the password
                // changed.
                lock (Store.Gate)
                    Assert.Equal("bruno456", Store.AccountByEmail("bruno@example.com").Password);
            }
        }
    }
}
