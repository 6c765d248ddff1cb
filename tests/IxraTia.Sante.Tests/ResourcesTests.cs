/*
 * Checks the app's localized texts. The first test scans the app's .cs and .xaml sources under the
 * solution root for every resource key they read. It then requires each key to have non-empty
 * French and English text. The second test checks a LocalizedResources built without a culture: it
 * starts out matching English, returns null for unknown keys, and changes its texts when a
 * CultureChangedMessage is sent through MessagingCenter.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Properties;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Sante.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryKeyTheCodeReadsResolvesInBothLanguages()
        {
            var root = new DirectoryInfo(System.AppContext.BaseDirectory);
            // Walks up from the test output directory until it reaches the folder holding
            // IxraTia.Sante.sln; the source folders below are resolved from there.
            while (!File.Exists(Path.Combine(root.FullName, "IxraTia.Sante.sln")))
                root = root.Parent;
            // The regex takes keys read as Resources[Key] or Resources["Key"] (capitalised, not
            // preceded by a dot or word character) or as nameof(Properties.SanteResources.Key).
            // Only one group matches each time, so concatenating both gives the key:
            // Resources["BtnLogIn"] yields "BtnLogIn" plus "".
            var keys = new[] { "IxraTia.Sante", "IxraTia.Sante.Droid" }
                .SelectMany(d => Directory.EnumerateFiles(Path.Combine(root.FullName, d, "src"), "*.*", SearchOption.AllDirectories))
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml"))
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"(?<![.\w])Resources\[""?([A-Z]\w+)""?\]|nameof\(Properties\.SanteResources\.(\w+)\)").Select(m => m.Groups[1].Value + m.Groups[2].Value))
                .Distinct().ToList();
            // A wrong path would yield an empty list, and the DoesNotContain check would then pass
            // with nothing tested.
            Assert.True(keys.Count > 300);

            var french = new LocalizedResources(typeof(SanteResources), "FR");
            var english = new LocalizedResources(typeof(SanteResources), "EN");
            Assert.DoesNotContain(keys, k => string.IsNullOrEmpty(french[k]) || string.IsNullOrEmpty(english[k]));
            // Shows that the two instances really resolve different languages.
            Assert.NotEqual(french["BtnLogIn"], english["BtnLogIn"]);
        }

        [Fact]
        public void CultureChangeSwitchesTheTextsAndNullFallsBackToEnglish()
        {
            var resources = new LocalizedResources(typeof(SanteResources));
            var english = resources["BtnLogIn"];
            Assert.Equal(english, new LocalizedResources(typeof(SanteResources), "EN")["BtnLogIn"]);
            Assert.Null(resources["NoSuchKey"]);

            // The instance from the start of this test has no fixed culture, so it follows the
            // message, while the comparison value is pinned to FR.
            MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage("FR"));
            Assert.Equal(new LocalizedResources(typeof(SanteResources), new CultureInfo("FR"))["BtnLogIn"], resources["BtnLogIn"]);
            Assert.NotEqual(english, resources["BtnLogIn"]);
        }
    }
}
