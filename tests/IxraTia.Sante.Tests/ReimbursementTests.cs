/*
 * Runs UI tests of the reimbursements list, act details, monthly e-statements and the guarantees
 * PDF. Each test either signs in to a seeded account or builds its own member from the Payment and
 * Act JSON built here, then navigates to the screen under test. The helpers read the rendered text
 * screen: Lines strips element numbers, and Pick and Switch drive controls by the numbers the
 * screen shows. Statement and WaitForFile poll until the app reacts or a time limit passes.
 * Downloads, deletions and PDF contents are checked directly on disk in the app data directory.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using StandIn.Phone;
using StandIn.Server;
using Xamarin.Essentials;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>My reimbursements (settled payments, act details, e-statements) and My benefits (the guarantees PDF).</summary>
    [Collection("Phone")]
    public class ReimbursementTests : PhoneTest
    {
        /// <summary>
        /// This is the shared time limit for WaitFor calls and polling loops.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Month names in the pickers are matched in en-US because the screens under test show
        /// English text.
        /// </summary>
        private static readonly CultureInfo English = CultureInfo.GetCultureInfo("en-US");


        /// <summary>
        /// This is where the app keeps the guarantees PDF. Tests wait for this file, delete it or
        /// overwrite it.
        /// </summary>
        private static string Guarantees => Path.Combine(FileSystem.AppDataDirectory, "Garanties.pdf");

        /// <summary>A member of the test's own with these payments (and this policy); gives the e-mail of its account.</summary>
        private static string NewMember(JsonObject[] payments, string police = null) => NewMember(member =>
        {
            // The first membership's policy is replaced only when a value is given. The guarantees
            // test uses this to name a policy that has no document.
            if (police != null)
                member["AdhesionsListe"]["Adhesion"][0]["AdhesionDetails"]["Contrat"]["Police"] = police;
            // The whole payment list is replaced, so the member has only the payments the test
            // passes in.
            member["DecompteListe"] = new JsonObject { ["Decompte"] = new JsonArray(payments) };
        });

        /// <summary>
        /// Builds one payment record in the server's JSON shape. The state code and value date
        /// decide whether the app lists it, and valueDate may be null.
        /// </summary>
        private static JsonObject Payment(string state, string valueDate, string to, string currency, params JsonObject[] acts) => new JsonObject
        {
            ["DateSaisie"] = "2026-10-01T00:00:00", ["EtatDecompte"] = state, ["Beneficiaire"] = to, ["DateValeur"] = valueDate,
            ["IDExterneDevise"] = currency, ["ActeListe"] = new JsonObject { ["Acte"] = new JsonArray(acts) },
        };

        /// <summary>
        /// Amounts are strings, so tests can pass comma decimals or text that is not a number. When
        /// omitted, costs default to "0" and currencies to EUR.
        /// </summary>
        private static JsonObject Act(string date, string name, string family, string paid, string realCosts = "0", string realCurrency = "EUR",
            string socialSecurity = "0", string other = "0", string otherCurrency = "EUR") => new JsonObject
        {
            ["Nom"] = "DURAND", ["Prenom"] = "BRUNO", ["DateActe"] = date, ["LibActe"] = name, ["IDExterneFamilleAppliMobile"] = family,
            ["MontantFraisReels"] = realCosts, ["IDExterneDeviseFraisReels"] = realCurrency, ["MontantSecuSociale"] = socialSecurity,
            ["MontantPreMutuelle"] = other, ["IDExterneDevisePreMutuelle"] = otherCurrency, ["MontantReglement"] = paid,
        };

        /// <summary>Signs in, closes a popup left on the dashboard and opens My reimbursements from the menu.</summary>
        private static Screen OpenReimbursements(string email, string password, string shown = "Payment of")
        {
            var screen = SignIn(email, password);
            if (screen.Render().Contains("---- popup"))
                Tap(screen, "(image closeblanc)");
            Tap(screen, "(image menubleu)");
            Tap(screen, "My reimbursements");
            // Callers can pass the empty-state text as shown, so the test can wait for it when no
            // payment is listed.
            Assert.True(screen.WaitFor(shown, Wait), screen.Render());
            return screen;
        }

        /// <summary>The lines of the screen holding the text, without their numbers, in screen order.</summary>
        private static string[] Lines(Screen screen, string text) =>
            screen.Render().Split('\n').Where(l => l.Contains(text)).Select(l => Regex.Replace(l, @"^[\s-]*\[\d+\]\s*", "").Trim()).ToArray();

        /// <summary>
        /// Toggles the first control rendered as "switch:", using its screen number. This control
        /// shows or hides the third-party payments.
        /// </summary>
        private static void Switch(Screen screen) => screen.Do("toggle " + Number(screen, "switch:"));

        /// <summary>Picks, in the picker under the label, the option shown as text.</summary>
        private static void Pick(Screen screen, string label, string option)
        {
            var lines = screen.Render().Split('\n');
            // Finds the line that is exactly the label, then the first picker line after it. If
            // the label is missing, FindIndex gives -1 and the search starts at the top of the
            // screen.
            var picker = lines.Skip(Array.FindIndex(lines, l => l.Trim() == label) + 1).First(l => l.Contains("picker:"));
            // The option index is read from the rendered option list, where each line is "n) text"
            // with an optional * marking the selected option. For example, a line "*3) November"
            // yields "3".
            var index = Regex.Match(screen.Render(), @"^\s*\*?(\d+)\) " + Regex.Escape(option) + "$", RegexOptions.Multiline).Groups[1].Value;
            // Sends "pick <picker number> <option index>", taking the picker number from the
            // bracketed number on the picker line.
            screen.Do("pick " + Regex.Match(picker, @"\[(\d+)\]").Groups[1].Value + " " + index);
        }

        /// <summary>Asks for the statement of a month; gives what the screen shows then.</summary>
        private static string Statement(Screen screen, DateTime month)
        {
            // The month name comes from the English culture, so month 11 picks "November".
            Pick(screen, "Month", English.DateTimeFormat.GetMonthName(month.Month));
            Pick(screen, "Year", month.Year.ToString());
            Tap(screen, "<Download>");
            // Polls every 100 ms for up to Wait until either a popup (a refusal) or the statement
            // view is shown. On timeout it returns whatever is on screen, so the caller's
            // assertion shows it.
            for (var end = DateTime.UtcNow + Wait; DateTime.UtcNow < end; System.Threading.Thread.Sleep(100))
            {
                var shown = screen.Render();
                if (shown.Contains("---- popup") || shown.Contains("---- EStatementView"))
                    return shown;
            }
            return screen.Render();
        }

        private static void CloseAlert(Screen screen, string message)
        {
            Assert.True(screen.WaitFor(message, Wait), screen.Render());
            Tap(screen, "(image closeblanc)");
        }

        private static void WaitForFile(string path, bool exists)
        {
            // Polls up to 200 × 100 ms = 20 s until the file's existence matches the expected
            // value, then asserts it.
            for (var i = 0; i < 200 && File.Exists(path) != exists; i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(exists, File.Exists(path));
        }

        [Fact]
        public void SettledPaymentsShowNewestFirstWithTheirTotalsAndActsWithTheirIcons()
        {
            using (var screen = OpenReimbursements("alice@example.com", "alice123"))
            {
                // Payments are listed newest first. Amounts use a comma decimal, EUR shows as €,
                // and other currency codes are shown as they are.
                Assert.Equal(new[]
                {
                    "Payment of 09/11/2026 | Paid to Martin Alice | 277,00€ | (image plus.png)",
                    "Payment of 16/10/2026 | Paid to Martin Alice | 250,00USD | (image plus.png)",
                    "Payment of 06/09/2026 | Paid to Martin Alice | 144,00€ | (image plus.png)",
                    "Payment of 14/08/2026 | Paid to Martin Alice | 95,40€ | (image plus.png)",
                }, Lines(screen, "Payment of"));
                // Acts stay hidden until a payment is expanded.
                Assert.DoesNotContain("Radiographie", screen.Render());

                Switch(screen);
                // With the switch on, the third-party payment is inserted in date order. Dated
                // 25/09, it lands third, between 16/10 and 06/09.
                Assert.Equal("Payment of 25/09/2026 | Paid to Hospital Ruber Internacional | 2400,00€ | (image plus.png)", Lines(screen, "Payment of")[2]);
                Switch(screen);
                Assert.DoesNotContain("Hospital", screen.Render());

                // Tapping a payment expands its acts and swaps the plus icon for the minus icon.
                // Tapping it again collapses it.
                Tap(screen, "Payment of 09/11/2026");
                Assert.Equal(new[]
                {
                    "(image laboratoire.png) | 30/10/2026 | Analyses de laboratoire | Beneficiary -> Alice | 85,00€ | (image arrowvert)",
                    "(image kine.png) | 27/10/2026 | Séances de kinésithérapie | Beneficiary -> Alice | 192,00€ | (image arrowvert)",
                }, Lines(screen, "(image arrowvert)"));
                Assert.Contains("Payment of 09/11/2026 | Paid to Martin Alice | 277,00€ | (image moins.png)", screen.Render());
                Tap(screen, "Payment of 09/11/2026");
                Assert.Empty(Lines(screen, "(image arrowvert)"));
            }
        }

        [Fact]
        public void ActDetailsShowEachAmountWithItsCurrency()
        {
            using (var screen = OpenReimbursements("alice@example.com", "alice123"))
            {
                Tap(screen, "Payment of 09/11/2026");
                // Both payments are expanded, so the acts of each are on screen to be tapped.
                Tap(screen, "Payment of 16/10/2026");
                Tap(screen, "Séances de kinésithérapie");
                Assert.True(screen.WaitFor("QUALAREL reimbursement", Wait), screen.Render());
                var shown = screen.Render();
                Assert.Contains("27/10/2026\nSéances de kinésithérapie\nBeneficiary -> Alice\n192,00€", shown);
                Assert.Contains("Actual costs\n240,00€\nSocial security reimbursement\n0,00€\nOther insurer's reimbursement\n0,00€\nQUALAREL reimbursement\n192,00€", shown);

                screen.Do("back");
                Tap(screen, "Lunettes (monture et verres)");
                Assert.True(screen.WaitFor("QUALAREL reimbursement", Wait), screen.Render());
                // The currencies shown differ per amount: actual costs, the other insurer's amount
                // and the paid amount show USD, while the social security amount shows €.
                Assert.Contains("Actual costs\n320,00USD\nSocial security reimbursement\n0,00€\nOther insurer's reimbursement\n0,00USD\nQUALAREL reimbursement\n250,00USD", screen.Render());
                screen.Do("back");
                // Going back returns to the list with the payments still shown.
                Assert.Contains("Payment of 16/10/2026", screen.Render());
            }
        }

        [Fact]
        public void TheStatementOfAMonthIsDownloadedShownAndShared()
        {
            using (var screen = OpenReimbursements("alice@example.com", "alice123"))
            {
                Tap(screen, "E-statements");
                Assert.True(screen.WaitFor("<Download>", Wait), screen.Render());
                // The pickers default to last month, for example February when today is in March.
                var lastMonth = DateTime.Today.AddMonths(-1);
                var shown = screen.Render();
                Assert.Contains("picker: " + English.DateTimeFormat.GetMonthName(lastMonth.Month), shown);
                Assert.Contains("picker: " + lastMonth.Year, shown);
                // The year picker lists three years, from two years ago to the current year, at
                // indices 0 to 2.
                Assert.Matches($@"0\) {DateTime.Today.Year - 2}\n\s*\*?1\) {DateTime.Today.Year - 1}\n\s*\*?2\) {DateTime.Today.Year}\n", shown);

                // November 2026 holds the 09/11/2026 payment, so a statement exists for it.
                shown = Statement(screen, new DateTime(2026, 11, 1));
                var file = Path.Combine(FileSystem.AppDataDirectory, "eReleve.pdf");
                Assert.Contains("---- EStatementView ----\nNovember 2026", shown);
                Assert.Contains("(pdf: " + file + ", 1 page)", shown);
                // Latin1 maps each byte to one character, so text in the PDF's literal strings can
                // be searched.
                var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(file));
                Assert.Contains("(Period: November 2026)", pdf);
                Assert.Contains("(Payment of 09/11/2026 to MARTIN ALICE: 277.00 EUR)", pdf);

                Tap(screen, "<Send>");
                Assert.Contains("---- Share ----\nNovember 2026: " + file, screen.Render());
            }
        }

        [Fact]
        public void MyBenefitsShowsTheGuaranteesDownloadedAtSignInAndSharesThem()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                // The guarantees PDF is downloaded in the background at sign-in. The test waits
                // for the file before opening My benefits.
                WaitForFile(Guarantees, true);
                if (screen.Render().Contains("---- popup"))
                    Tap(screen, "(image closeblanc)");
                Tap(screen, "(image benefits.png)");
                Assert.True(screen.WaitFor("(pdf: " + Guarantees + ", 1 page)", Wait), screen.Render());
                Assert.Contains("---- MesGarantiesView ----\nMy benefits", screen.Render());
                Assert.Contains("(Membership number: 100245)", Encoding.Latin1.GetString(File.ReadAllBytes(Guarantees)));
                Tap(screen, "<Send>");
                Assert.Contains("---- Share ----\nMy benefits: " + Guarantees, screen.Render());
            }
        }

        [Fact]
        public void OnlyPaidPaymentsWithAValueDateAreShownAndThirdPartyOnesAreThoseNamingNoBeneficiary()
        {
            // Only the 20/10 and 05/10 payments show without the switch. The 10/10 and 15/10
            // payments appear only with it, and states R and B and the payment with no value date
            // never show.
            var email = NewMember(new[]
            {
                Payment("E", "2026-10-05T00:00:00", "DURAND BRUNO", "EUR", Act("2026-10-01T00:00:00", "Consultation", "AUTR", "10.00")),
                Payment("P", "2026-10-20T00:00:00", "M. DURAND", "EUR", Act("2026-10-02T00:00:00", "Consultation", "AUTR", "20.00")),
                Payment("E", null, "DURAND BRUNO", "EUR", Act("2026-10-03T00:00:00", "Consultation", "AUTR", "30.00")),
                Payment("R", "2026-10-25T00:00:00", "DURAND BRUNO", "EUR", Act("2026-10-04T00:00:00", "Consultation", "AUTR", "40.00")),
                Payment("B", "2026-10-26T00:00:00", "DURAND BRUNO", "EUR", Act("2026-10-04T00:00:00", "Consultation", "AUTR", "41.00")),
                Payment("P", "2026-10-10T00:00:00", "Durand Bruno", "EUR", Act("2026-10-05T00:00:00", "Consultation", "AUTR", "50.00")),
                Payment("P", "2026-10-15T00:00:00", "CLINIQUE DU PARC", "EUR", Act("2026-10-06T00:00:00", "Consultation", "AUTR", "60.00")),
            });
            using (var screen = OpenReimbursements(email, "secret1"))
            {
                Assert.Equal(new[] { "Payment of 20/10/2026 | Paid to M. Durand | 20,00€ | (image plus.png)", "Payment of 05/10/2026 | Paid to Durand Bruno | 10,00€ | (image plus.png)" },
                    Lines(screen, "Payment of"));
                Switch(screen);
                // Substring(0, 21) keeps "Payment of " (11 characters) plus the 10-character date.
                Assert.Equal(new[] { "Payment of 20/10/2026", "Payment of 15/10/2026", "Payment of 10/10/2026", "Payment of 05/10/2026" },
                    Lines(screen, "Payment of").Select(l => l.Substring(0, 21)));
            }
        }

        [Fact]
        public void NothingButPendingOrThirdPartyPaymentsShowsTheEmptyStateWithoutTheSwitch()
        {
            var email = NewMember(new[]
            {
                Payment("R", "2026-10-25T00:00:00", "DURAND BRUNO", "EUR", Act("2026-10-04T00:00:00", "Consultation", "AUTR", "40.00")),
                Payment("P", "2026-10-15T00:00:00", "CLINIQUE DU PARC", "EUR", Act("2026-10-06T00:00:00", "Consultation", "AUTR", "60.00")),
            });
            // Both payments are ones the list leaves out, so the empty-state text is what the test
            // waits for.
            using (var screen = OpenReimbursements(email, "secret1", "No reimbursement to show."))
            {
                Assert.DoesNotContain("switch:", screen.Render());
                Assert.DoesNotContain("Payment of", screen.Render());
            }
        }

        [Fact]
        public void AmountsReadWithADotOrACommaAndActsShowTheIconOfTheirFamily()
        {
            // The total is 12.5 + 7.25 + 0 ("abc" reads as 0) + 1 = 20.75, shown as 20,75€. "PHAR"
            // maps to the pharmacy icon, while lower-case "phar" and "ZZZZ" fall back to the other
            // icon. Acts are listed newest act date first.
            var email = NewMember(new[]
            {
                Payment("E", "2026-10-05T00:00:00", "DURAND BRUNO", "eur",
                    Act("2026-10-01T00:00:00", "Pharmacie", "PHAR", "12.5", "100", "GBP", "20.5", "3", "usd"),
                    Act("2026-10-03T00:00:00", "Lunettes", "phar", "7,25"),
                    Act("2026-10-02T00:00:00", "Divers", "ZZZZ", "abc"),
                    Act("2026-10-04T00:00:00", "Dentiste", "DENT", "1")),
            });
            using (var screen = OpenReimbursements(email, "secret1"))
            {
                Tap(screen, "Payment of 05/10/2026 | Paid to Durand Bruno | 20,75€");
                Assert.Equal(new[]
                {
                    "(image dentiste.png) | 04/10/2026 | Dentiste | Beneficiary -> Bruno | 1,00€ | (image arrowvert)",
                    "(image autre.png) | 03/10/2026 | Lunettes | Beneficiary -> Bruno | 7,25€ | (image arrowvert)",
                    "(image autre.png) | 02/10/2026 | Divers | Beneficiary -> Bruno | 0,00€ | (image arrowvert)",
                    "(image pharmacie.png) | 01/10/2026 | Pharmacie | Beneficiary -> Bruno | 12,50€ | (image arrowvert)",
                }, Lines(screen, "(image arrowvert)"));
                Tap(screen, "| Pharmacie |");
                Assert.True(screen.WaitFor("QUALAREL reimbursement", Wait), screen.Render());
                // The lower-case payment currency "eur" is shown as €, while the act's "usd" is
                // shown as written.
                Assert.Contains("Actual costs\n100,00GBP\nSocial security reimbursement\n20,50€\nOther insurer's reimbursement\n3,00usd\nQUALAREL reimbursement\n12,50€", screen.Render());
            }
        }

        [Fact]
        public void AnActWithoutADateSaysTheServiceIsDownWhenItsPaymentOpens()
        {
            var email = NewMember(new[] { Payment("E", "2026-10-05T00:00:00", "DURAND BRUNO", "EUR", Act(null, "Consultation", "AUTR", "10.00")) });
            using (var screen = OpenReimbursements(email, "secret1"))
            {
                Tap(screen, "Payment of 05/10/2026");
                // Opening a payment with an undated act shows the generic error, and none of its
                // acts is listed.
                CloseAlert(screen, "Something went wrong. Please try again later.");
                Assert.DoesNotContain("Consultation", screen.Render());
            }
        }

        [Fact]
        public void StatementsGoBackTwoYearsFromLastMonthUpToThisMonth()
        {
            using (var screen = OpenReimbursements("alice@example.com", "alice123"))
            {
                Tap(screen, "E-statements");
                Assert.True(screen.WaitFor("<Download>", Wait), screen.Render());
                // This is the oldest month offered: last month's month, two years back. For
                // example, if today is 15/03/2026, oldest is 01/02/2024.
                var oldest = new DateTime(DateTime.Today.Year - 2, DateTime.Today.AddMonths(-1).Month, 1);
                // When oldest is January, the month before falls in a year that is not in the year
                // picker, so that check is skipped.
                if (oldest.Month > 1)
                {
                    Assert.Contains("Statements are only available for the last two years.", Statement(screen, oldest.AddMonths(-1)));
                    Tap(screen, "(image closeblanc)");
                }
                Assert.Contains("No statement is available for this period.", Statement(screen, oldest));
                Tap(screen, "(image closeblanc)");
                // The current month is still in range, but the account has no statement for it.
                Assert.Contains("No statement is available for this period.", Statement(screen, DateTime.Today));
                Tap(screen, "(image closeblanc)");
                // In December, next month is in a year that is not in the picker, so the
                // future-period check is skipped.
                if (DateTime.Today.Month < 12)
                    Assert.Contains("No statement is available for a future period.", Statement(screen, DateTime.Today.AddMonths(1)));
                // None of these requests may leave a statement file behind.
                Assert.False(File.Exists(Path.Combine(FileSystem.AppDataDirectory, "eReleve.pdf")));
            }
        }

        [Fact]
        public void TheGuaranteesAreDownloadedOnThePageWhenMissingAndReadFromTheFileAfterwards()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                WaitForFile(Guarantees, true);
                // The file downloaded at sign-in is deleted, so My benefits must download it
                // again.
                File.Delete(Guarantees);
                if (screen.Render().Contains("---- popup"))
                    Tap(screen, "(image closeblanc)");
                Tap(screen, "(image benefits.png)");
                Assert.True(screen.WaitFor("(pdf: " + Guarantees + ", 1 page)", Wait), screen.Render());
                Assert.True(File.Exists(Guarantees));

                screen.Do("back");
                // A two-page stub replaces the file. The page then reporting "2 pages" shows that
                // it read the existing file rather than downloading again.
                File.WriteAllText(Guarantees, "%PDF-1.4\n1 0 obj << /Type /Page >> endobj\n2 0 obj << /Type /Page >> endobj\n%%EOF\n");
                Tap(screen, "(image benefits.png)");
                Assert.True(screen.WaitFor("(pdf: " + Guarantees + ", 2 pages)", Wait), screen.Render());
            }
        }

        [Fact]
        public void NoGuaranteesDocumentSaysItIsNotAvailableAndLeavesNoOldFile()
        {
            Directory.CreateDirectory(FileSystem.AppDataDirectory);
            // A stale one-page PDF is planted before sign-in. Signing in under a policy with no
            // document must remove it.
            File.WriteAllText(Guarantees, "%PDF-1.4\n1 0 obj << /Type /Page >> endobj\n%%EOF\n");
            var email = NewMember(new JsonObject[0], "NO-SUCH-POLICY");
            using (var screen = SignIn(email, "secret1"))
            {
                WaitForFile(Guarantees, false);
                if (screen.Render().Contains("---- popup"))
                    Tap(screen, "(image closeblanc)");
                Tap(screen, "(image benefits.png)");
                CloseAlert(screen, "This document is not available at the moment.");
                Assert.DoesNotContain("(pdf:", screen.Render());
                // The failed download leaves no file behind.
                Assert.False(File.Exists(Guarantees));
            }
        }
    }
}
