using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>
    /// Joins the collection declared by PhoneCollection, which disables parallel runs.
    /// </summary>
    [Collection("Phone")]
    public class SessionTests : PhoneTest
    {
        [Fact]
        public async Task SignInBootstrapsAndShowsTheDashboard()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                var shown = screen.Render();
                Assert.Contains("Alice MARTIN", shown);
                Assert.Contains("Member no. 100245", shown);
                Assert.Contains("Last reimbursement on 09/11/2026", shown);
                Assert.Contains("277,00€", shown);
                Assert.Contains("Find a hospital", shown);
                Assert.Contains("Contact us", shown);
                // The guarantees PDF appears asynchronously, so this polls up to 100 times every
                // 100 ms, about 10 seconds, before asserting.
                var guarantees = System.IO.Path.Combine(FileSystem.AppDataDirectory, "Garanties.pdf");
                for (var i = 0; i < 100 && !System.IO.File.Exists(guarantees); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(System.IO.File.Exists(guarantees));
                // The tokens are kept in the secure storage only.
                Assert.NotEmpty(await SecureStorage.GetAsync("access_token"));
                // Checks that Preferences holds no copy of the access token.
                Assert.Equal(string.Empty, Preferences.Get("access_token", string.Empty));
            }
        }
    
        [Fact]
        public void FirstConnectionPopupShowsUntilItsBoxIsTickedAndARootedDeviceCloses()
        {
            using (var screen = Launch())
            {
                // Number finds the index of the unticked box "[ ]"; toggling it and closing the
                // popup must keep it away on the next launch.
                Assert.Contains("---- popup PopupPageView ----", screen.Render());
                screen.Do("toggle " + Number(screen, "[ ]"));
                Tap(screen, "(image closeblanc)");
                Assert.DoesNotContain("---- popup", screen.Render());
            }
            // Reuses the stored preferences from the launch above, so no popup is expected.
            using (var screen = Launch())
                Assert.DoesNotContain("---- popup", screen.Render());

            // Forces the root check, so the launch shows the rooted-device warning, whose close
            // button ends the app (IsClosed).
            Xamarin.Forms.RootCheck.RootCheck.Rooted = true;
            using (var screen = Launch())
            {
                Assert.Contains("Your device appears to be rooted", screen.Render());
                Tap(screen, "(image closeblanc)");
                Assert.True(screen.IsClosed);
            }
        }
    
        [Fact]
        public void AWrongPasswordDoesNotSignInAndAValidSessionIsReusedAfterTheDeviceCredential()
        {
            // Skips the first-connection popup, so the first tap reaches the log-in button.
            Preferences.Set("showInfoFirstConnectionPopup", false);
            using (var screen = Launch())
            {
                Tap(screen, "<Log in>");
                SignInInBrowser(screen, "bruno@example.com", "wrong");
                // A failed browser sign-in comes back to a screen with a Sign in button and the
                // error, and a second attempt from there succeeds.
                Assert.True(screen.WaitFor("<Sign in>", TimeSpan.FromSeconds(10)));
                Assert.Contains("Wrong e-mail or password.", screen.Render());
                SignInInBrowser(screen, "bruno@example.com", "bruno123");
                // The rendered screen is passed as the failure message, so a timeout shows what
                // was on screen.
                Assert.True(screen.WaitFor("---- DashboardView ----", TimeSpan.FromSeconds(30)), screen.Render());
            }
            using (var screen = Launch())
            {
                // With a session already stored, the second launch needs only the
                // device-credential prompt, not the browser. StandInDevice.Shown records that
                // prompt and its confirmation.
                Tap(screen, "<Se connecter>");
                Assert.True(screen.WaitFor("---- DashboardView ----", TimeSpan.FromSeconds(30)), screen.Render());
                Assert.Contains(StandInDevice.Shown, s => s.Key == "Device credential" && s.Value.EndsWith("(confirmed)"));
            }
        }
    
        [Fact]
        public void CreatingAnAccountLinksItToTheMemberAndSignsIn()
        {
            Preferences.Set("showInfoFirstConnectionPopup", false);
            using (var screen = Launch())
            {
                // The sign-up form is filled by field index via Number, and then the new
                // credentials are used in the browser sign-in.
                Tap(screen, "<Sign up>");
                Assert.True(screen.WaitFor("Membership number", TimeSpan.FromSeconds(30)), screen.Render());
                screen.Do("type " + Number(screen, "E-mail") + " chloe@example.com");
                screen.Do("type " + Number(screen, "Password") + " chloe123");
                screen.Do("type " + Number(screen, "Membership number") + " 300789");
                Tap(screen, "<Submit>");
                SignInInBrowser(screen, "chloe@example.com", "chloe123");
                Assert.True(screen.WaitFor("---- DashboardView ----", TimeSpan.FromSeconds(30)), screen.Render());
            }
            var store = Store;
            // The store is read under its Gate lock; a non-null MemberId shows the account was
            // linked to membership number 300789.
            lock (store.Gate)
                Assert.NotNull(store.AccountByEmail("chloe@example.com").MemberId);
        }
    
        [Fact]
        public async Task AnExpiredSessionReturnsToSignInAndLogOutClearsTheTokens()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                // Replaces the stored ipaas token with an unknown value, so the next API call,
                // made by opening Contact us, is refused. The app must then report the expired
                // session and return to AuthenticationView.
                await SecureStorage.SetAsync("ipaas_token", "no-longer-known");
                Tap(screen, "(image menubleu)");
                Tap(screen, "Contact us");
                Assert.True(screen.WaitFor("Your session has expired", TimeSpan.FromSeconds(30)), screen.Render());
                Assert.Contains("---- AuthenticationView ----", screen.Render());
            }
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "Log out");
                Assert.True(screen.WaitFor("---- AuthenticationView ----", TimeSpan.FromSeconds(30)), screen.Render());
                // Logging out leaves empty strings, not missing entries, for both tokens.
                Assert.Equal(string.Empty, await SecureStorage.GetAsync("access_token"));
                Assert.Equal(string.Empty, await SecureStorage.GetAsync("ipaas_token"));
            }
        }
    
        [Fact]
        public async Task AnExpiredAccessTokenIsRefreshedWithinThirtyDaysAndSignsInAgainAfter()
        {
            // Signs in and closes the screen at once, only to leave tokens stored for the launches
            // below.
            SignIn("alice@example.com", "alice123").Dispose();
            var refreshToken = await SecureStorage.GetAsync("refresh_token");

            // Expired two minutes ago: refreshed.
            Preferences.Set("token_expiration_date", DateTime.Now.AddMinutes(-2));
            // An expiry two minutes in the past is refreshed silently: the refresh token is
            // replaced and the expiry moves into the future.
            using (var screen = Launch())
            {
                Tap(screen, "<Log in>");
                Assert.True(screen.WaitFor("---- DashboardView ----", TimeSpan.FromSeconds(30)), screen.Render());
                Assert.NotEqual(refreshToken, await SecureStorage.GetAsync("refresh_token"));
                Assert.True(Preferences.Get("token_expiration_date", DateTime.MinValue) > DateTime.Now);
            }

            // At 30 days past expiry no refresh happens, and tapping log in opens the browser
            // sign-in again.
            Preferences.Set("token_expiration_date", DateTime.Now.AddDays(-30));
            using (var screen = Launch())
            {
                Tap(screen, "<Log in>");
                Assert.True(screen.WaitFor("---- Browser", TimeSpan.FromSeconds(30)), screen.Render());
            }
        }

        [Fact]
        public void AnOldAppVersionIsTurnedAwayAndAServerThatDoesNotAnswerShowsTheDaysMessage()
        {
            // English texts build the expected messages for comparison with the screen.
            var english = new Commons.LocalizedResources(typeof(Properties.SanteResources), "EN");
            // Version 0.9 is turned away at sign-in; the finally block restores 1.0 so the rest of
            // the test and later tests run as the current version.
            StandInDevice.AppVersion = "0.9";
            try
            {
                Preferences.Set("showInfoFirstConnectionPopup", false);
                using (var screen = Launch())
                {
                    Tap(screen, "<Log in>");
                    SignInInBrowser(screen, "bruno@example.com", "bruno123");
                    // Fills the [*] and [#] placeholders, then waits only for the text before the
                    // first newline.
                    var message = english["MsgUnauthorizedVersion"].Replace("[*]", "Expat QUALAREL").Replace("[#]", "Google Play");
                    Assert.True(screen.WaitFor(message.Split('\n')[0], TimeSpan.FromSeconds(30)), screen.Render());
                    Assert.DoesNotContain("---- DashboardView ----", screen.Render());
                }
            }
            finally
            {
                StandInDevice.AppVersion = "1.0";
            }

            var apiUrl = Commons.Settings.ApiUrl;
            // Points the API at a loopback port where no API answers, so the app's requests fail;
            // the finally block restores the address.
            Commons.Settings.ApiUrl = "http://127.0.0.1:9/adp/v1";
            try
            {
                // The session signed in above is reused.
                using (var screen = Launch())
                {
                    Tap(screen, "<Log in>");
                    // The expected text depends on the local day: Saturday or Sunday selects
                    // MsgAppDownWeekEnd, any other day MsgAppDown.
                    var weekend = DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday;
                    var message = english[weekend ? "MsgAppDownWeekEnd" : "MsgAppDown"];
                    Assert.True(screen.WaitFor(message.Split('\n')[0], TimeSpan.FromSeconds(30)), screen.Render());
                }
            }
            finally
            {
                Commons.Settings.ApiUrl = apiUrl;
            }
        }
    }
}
