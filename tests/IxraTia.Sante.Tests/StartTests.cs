/*
 * Tests how the app chooses its language on first and later launches, and how LanguageService maps
 * device cultures. Each test instance sets its own temporary folder as the phone's data directory
 * in the constructor. Launch sets the thread culture that the app reads as the device language.
 * Dispose restores the culture and deletes the folder, so no stored language leaks into another
 * test.
 */
using System;
using System.Globalization;
using System.IO;
using IxraTia.Sante.Droid;
using IxraTia.Sante.Droid.Services;
using StandIn.Phone;
using Xamarin.Essentials;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>Tests that start the app share one stand-in phone process: they run one at a time.</summary>
    [CollectionDefinition("Phone", DisableParallelization = true)]
    public class PhoneCollection
    {
    }

    [Collection("Phone")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets a fresh GUID-named phone
        /// folder.
        /// </summary>
        private readonly string _phone = Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any test changes it, so Dispose can put it back.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

        public StartTests()
        {
            StandInDevice.DataDirectory = _phone;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = _culture;
            // Cleared so that threads started later no longer inherit a culture set during the
            // test.
            CultureInfo.DefaultThreadCurrentCulture = null;
            if (Directory.Exists(_phone))
                Directory.Delete(_phone, true);
        }

        /// <summary>The device's language is the culture of the thread that launches the app.</summary>
        private static Screen Launch(string deviceCulture)
        {
            // Sets both culture and UI culture, since either may be what the app reads.
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(deviceCulture);
            return Screen.Launch(typeof(MainActivity));
        }

        [Fact]
        public void FirstLaunchTakesTheDeviceLanguageAndLaterLaunchesTheStoredOne()
        {
            using (var screen = Launch("en-US"))
            {
                // An en-US device stores "ENG"; "tap 1" then dismisses the first-connection popup.
                Assert.Equal("ENG", Preferences.Get("language", string.Empty));
                Assert.Contains("---- popup PopupPageView ----", screen.Render());
                screen.Do("tap 1");
                var shown = screen.Render();
                Assert.Contains("[1] <Log in>", shown);
                Assert.Contains("[2] <Sign up>", shown);
                Assert.Contains("Version 1.0 © QUALAREL", shown);
            }

            // A stored language wins over the device culture: this launch is still en-US but shows
            // French labels and keeps "FRA".
            Preferences.Set("language", "FRA");
            using (var screen = Launch("en-US"))
            {
                var shown = screen.Render();
                Assert.Contains("<Se connecter>", shown);
                Assert.Contains("<Créer mon compte>", shown);
                Assert.Equal("FRA", Preferences.Get("language", string.Empty));
            }
        }

        /// <summary>
        /// Only an English device stores ENG; German, like French, falls back to FRA.
        /// </summary>
        [Theory]
        [InlineData("en-CA", "ENG")]
        [InlineData("fr-FR", "FRA")]
        [InlineData("de-DE", "FRA")]
        public void FirstLaunchStoresEnglishOnlyForAnEnglishDevice(string deviceCulture, string stored)
        {
            using (Launch(deviceCulture))
                Assert.Equal(stored, Preferences.Get("language", string.Empty));
        }

        /// <summary>
        /// Only CurrentCulture is set here. Cultures .NET knows keep their name, gsw-CH becomes
        /// de-CH, and ms-MY becomes the neutral "ms".
        /// </summary>
        [Theory]
        [InlineData("en-US", "en-US")]
        [InlineData("fr-BE", "fr-BE")]
        [InlineData("gsw-CH", "de-CH")]
        [InlineData("ms-MY", "ms")]
        public void LanguageServiceMapsTheDeviceCultureToOneDotnetKnows(string deviceCulture, string expected)
        {
            CultureInfo.CurrentCulture = new CultureInfo(deviceCulture);

            Assert.Equal(expected, new LanguageService().GetCurrentCultureInfo().Name);
        }
    }
}
