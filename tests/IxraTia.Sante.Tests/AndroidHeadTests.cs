/*
 * Runs app screens and Android-head services on the test phone and checks what they leave behind:
 * rendered screens are read as text through Render, and service calls are read through the files
 * they write and the StandInDevice log. Screen tests take a screen from Launch, which sets the
 * culture and starts the main activity, and dispose it at the end. Page changes are posted to the
 * main thread and followed by an empty Do before the screen is read. The Phone collection runs
 * these tests one at a time with the other phone tests, because they share static app state.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views;
using Xamarin.Essentials;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>The Android head's renderers on the screen, and the rules of its services that jobs rest on.</summary>
    [Collection("Phone")]
    public class AndroidHeadTests : PhoneTest
    {
        [Fact]
        public void AnHtmlLabelShowsItsTextWithoutTags()
        {
            using (var screen = Launch())
            {
                // The launch screen holds the HTML label. Its English and French texts must both
                // appear.
                var shown = screen.Render();
                Assert.Contains("The healthportal.example Customer Area is evolving (new design", shown);
                Assert.Contains("L’Espace Client healthportal.example évolue", shown);
                // No tag may leak into the text, so the label must render its markup rather than
                // print it.
                Assert.DoesNotContain("<font", shown);
                Assert.DoesNotContain("<u>", shown);
            }
        }

        [Fact]
        public void MyBenefitsShowsItsPdfInThePdfViewer()
        {
            // The PDF is written to app data before launch, and its full path is what the viewer
            // and the PDF renderer are checked against below.
            var file = Path.Combine(FileSystem.AppDataDirectory, "Garanties.pdf");
            File.WriteAllBytes(file, new StandIn.Server.Pdf().Line("Mes garanties").ToBytes());
            // Turning the first-connection popup off keeps it from covering the page under test.
            Preferences.Set("showInfoFirstConnectionPopup", false);
            using (var screen = Launch())
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new MesGarantiesView()));
                // The empty command follows the posted page change and comes before the screen is
                // read.
                screen.Do("");

                var shown = screen.Render();
                Assert.Contains("---- MesGarantiesView ----", shown);
                // The viewer page gets the file path URL-encoded in its query string, so a slash
                // in the path appears as %2F.
                Assert.Contains("(web page: file:///android_asset/pdfjs/web/viewer.html?file=" + WebUtility.UrlEncode(file) + ")", shown);
                Assert.Contains("(pdf: " + file + ", 1 page)", shown);
            }
        }

        [Fact]
        public void CryptographyServiceGivesBackWhatItEncryptedWithTheKey()
        {
            var crypto = new CryptographyService();
            // The fixed bytes are base64-encoded because Encrypt takes a string and Decrypt gives
            // one back.
            var image = Convert.ToBase64String(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 1, 2, 3 });

            var encrypted = crypto.Encrypt(image, "key-of-the-phone");

            Assert.NotEqual(image, encrypted);
            Assert.NotEqual(encrypted, crypto.Encrypt(image, "another-key"));
            // Encrypting the same text twice with the same key must give two different outputs, so
            // each call adds something of its own. Only Decrypt with that key gives the text back.
            Assert.NotEqual(encrypted, crypto.Encrypt(image, "key-of-the-phone"));
            Assert.Equal(image, crypto.Decrypt(encrypted, "key-of-the-phone"));
        }

        [Fact]
        public void AMapRefreshedTwiceOpensTheInfoWindowOfItsPin()
        {
            Preferences.Set("showInfoFirstConnectionPopup", false);
            using (var screen = Launch())
            {
                // These statics are set before the map page is built, so the map has its code and
                // pins from the start.
                Commons.Constants.PraticianCode = "HOSP";
                // Each tuple gives id, name and latitude, and the longitude is fixed. The second
                // pin, for example, shows as Clinique Sud at (40.38, -3.69).
                Commons.Constants.Pins = new[] { ("PS-1", "Clinique Nord", 40.48), ("PS-2", "Clinique Sud", 40.38) }
                    .Select(p => new GeolocalizationWrapper(new Models.HealthPartner { IDPS = p.Item1 }, p.Item3, -3.69, p.Item2, "Hospital", "Madrid", true, false)).ToList();
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => Xamarin.Forms.Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new Xamarin.Forms.ContentPage { Content = new BindableMap() }));
                screen.Do("");
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // Both refreshes and the open run in one main-thread batch. The second pin and
                    // its info window must still be shown after the two refreshes.
                    Xamarin.Forms.MessagingCenter.Send("Pins", "Refresh");
                    Xamarin.Forms.MessagingCenter.Send("Pins", "Refresh");
                    Xamarin.Forms.MessagingCenter.Send("InfoWindow", "Open", Commons.Constants.Pins[1]);
                });
                screen.Do("");

                var shown = screen.Render();
                Assert.Contains("(pin) Clinique Sud (40.38, -3.69)", shown);
                Assert.Contains("(info window)", shown);
            }
        }

        [Fact]
        public void PrintingAgainUnderTheSameNameSendsOnlyTheNewDocument()
        {
            // A fresh name for each run keeps files from other runs out of the check.
            var name = "Print-" + Guid.NewGuid().ToString("N");
            using (var screen = Launch())
            {
                try
                {
                    // The 4096-byte document goes first, then the 3-byte one under the same name.
                    // Only the 3 bytes may remain in the print file and in the last log entry.
                    new PrintService().Print(new MemoryStream(new byte[4096]), name);
                    new PrintService().Print(new MemoryStream(new byte[] { 1, 2, 3 }), name);

                    Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(StandInDevice.DataDirectory, "print", name + ".pdf")));
                    Assert.EndsWith(": 3 bytes printed", StandInDevice.Shown.Last().Value);
                }
                finally
                {
                    // Removes the file of that name from the Personal folder even when an
                    // assertion fails.
                    File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name));
                }
            }
        }

        [Fact]
        public async Task FileServiceUnzipsTheCardImagesUnderTheNamesOfCertificateAndCard()
        {
            // Card images follow CarteTP_<card>_<side><n>.png, and notice.txt matches no side. The
            // expected names drop the trailing number and add the certificate, so
            // CarteTP_2_verso5.png becomes CarteTiersPayant_verso_C42_2.png.
            var entries = new[] { "CarteTP_1_recto1.png", "CarteTP_1_verso2.png", "CarteTP_1_datamatrix3.png", "notice.txt", "CarteTP_2_recto4.png", "CarteTP_2_verso5.png", "CarteTP_2_datamatrix6.png" };
            var zip = new MemoryStream();
            // leaveOpen keeps the stream usable after the archive is disposed, which writes the
            // archive's closing directory, so ToArray gets a complete zip.
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                foreach (var name in entries)
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                        writer.Write("image " + name);
            var service = new FileService();

            Assert.True(await service.DownloadTPCard(zip.ToArray()));
            // DownloadTPCard must succeed before DeZipFile, which names the extracted files after
            // the given certificate and returns their paths.
            var files = service.DeZipFile("C42");

            var folder = Path.Combine(FileSystem.AppDataDirectory, "CarteTP");
            Assert.Equal(new[] { "recto_C42_1", "verso_C42_1", "datamatrix_C42_1", "recto_C42_2", "verso_C42_2", "datamatrix_C42_2" }
                .Select(n => Path.Combine(folder, "CarteTiersPayant_" + n + ".png")), files);
            // Index 4 is card 2's verso, and its content shows it came from the matching entry.
            Assert.Equal("image CarteTP_2_verso5.png", File.ReadAllText(files[4]));
        }
    }
}
