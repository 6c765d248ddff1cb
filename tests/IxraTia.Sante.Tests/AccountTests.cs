using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using StandIn.Phone;
using Xamarin.Essentials;
using Xunit;
using Data = StandIn.Server.Store;

namespace IxraTia.Sante.Tests
{
    /// <summary>My account: contact information, address and phones, memberships, certificates, e-services.</summary>
    [Collection("Phone")]
    public class AccountTests : PhoneTest
    {
        /// <summary>
        /// Deadline for every WaitFor here and for the polling in Eventually, so a screen that
        /// never shows the expected text fails after 20 seconds.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Member Ids, matched against each member's Id in the store; Alice's account is reached
        /// through the English menu labels and Bruno's through the French ones.
        /// </summary>
        private const string Alice = "100245", Bruno = "200318";

        /// <summary>
        /// Network access is reset before the base cleanup, so a test that switched it off and then
        /// failed an assertion leaves no later test in the collection without Internet.
        /// </summary>
        public override void Dispose()
        {
            StandInDevice.NetworkAccess = NetworkAccess.Internet;
            base.Dispose();
        }

        /// <summary>Reads or changes the server's copy of a member, inside the store's lock.</summary>
        private static T OnServer<T>(string memberId, Func<JsonObject, T> f)
        {
            var store = Store;
            // First throws InvalidOperationException when no member has that Id. Whatever f
            // returns is passed back, so callers that only write return 0 or the assigned node.
            lock (store.Gate)
                return f(store.Members.First(m => Data.Str(m["Id"]) == memberId));
        }

        /// <summary>
        /// Reads one field of the member's Personne.Adresse; tests compare the screen with these
        /// live values because some tests rewrite Alice's address.
        /// </summary>
        private static string Stored(string memberId, string key) => OnServer(memberId, m => Data.Str(m["Personne"]["Adresse"][key]));

        /// <summary>
        /// Tests read this count before a request and compare it afterwards, so mails left by
        /// earlier tests do not matter.
        /// </summary>
        private static int Mails(string to)
        {
            var store = Store;
            lock (store.Gate)
                return store.Outbox.Count(x => x.To == to);
        }

        /// <summary>Signs in, closes a popup left on the dashboard and opens My account from the menu.</summary>
        private static Screen OpenAccount(string email, string password, string menu = "My account", string shown = "Member information")
        {
            var screen = SignIn(email, password);
            // The popup is looked for only once, straight after sign-in, and closed by its
            // closeblanc image before the menu is opened.
            if (screen.Render().Contains("---- popup"))
                Tap(screen, "(image closeblanc)");
            Tap(screen, "(image menubleu)");
            // The menu label and the expected heading default to English; Bruno's tests pass Mon
            // compte and Informations adhérent instead.
            Tap(screen, menu);
            Assert.True(screen.WaitFor(shown, Wait), screen.Render());
            return screen;
        }

        /// <summary>The number of the first usable thing after the line that reads exactly the label.</summary>
        private static int Field(Screen screen, string label)
        {
            var lines = screen.Render().Split('\n');
            // The label must equal a whole trimmed line. If none does, FindIndex gives -1 and the
            // search below starts from the first line of the render.
            var at = Array.FindIndex(lines, l => l.Trim() == label);
            // Takes the first later line holding a bracketed number: the lines "Country" then "[7]
            // picker: ..." give 7. First throws InvalidOperationException when no such line
            // follows.
            var line = lines.Skip(at + 1).First(l => Regex.IsMatch(l, @"\[\d+\]"));
            return int.Parse(Regex.Match(line, @"\[(\d+)\]").Groups[1].Value);
        }

        /// <summary>
        /// With an empty text the command ends in a space; the tests use this to clear a field,
        /// such as City or the building line.
        /// </summary>
        private static void Type(Screen screen, string label, string text) => screen.Do("type " + Field(screen, label) + " " + text);

        /// <summary>Picks, in the picker under the label, the option shown as text.</summary>
        private static void Pick(Screen screen, string label, string option)
        {
            // Searches the whole render, not just the part under the label, for a line made only
            // of an optional star, the option number, ") " and the option text: "  *2) FRANCE"
            // gives 2. The first such line wins, and the option text must end the line.
            var index = Regex.Match(screen.Render(), @"^\s*\*?(\d+)\) " + Regex.Escape(option) + "$", RegexOptions.Multiline).Groups[1].Value;
            screen.Do("pick " + Field(screen, label) + " " + index);
        }

        private static void Edit(Screen screen)
        {
            Tap(screen, "<Edit>");
            Assert.True(screen.WaitFor("Change my contact details", Wait), screen.Render());
            // The heading can appear while the form is still loading, so Idle waits for the busy
            // indicator to go before any field is typed.
            Idle(screen);
        }

        /// <summary>Waits until the account page no longer shows its busy indicator (tab taps are dropped meanwhile).</summary>
        private static void Idle(Screen screen) => Assert.True(Eventually(() => !screen.Render().Contains("(loading...)")), screen.Render());

        /// <summary>
        /// Success messages and every refusal alike come up in a popup closed by the same
        /// closeblanc image, so afterwards the screen is back on the form or on the page the app
        /// moved to.
        /// </summary>
        private static void Confirm(Screen screen, string message)
        {
            Tap(screen, "<Confirm>");
            Assert.True(screen.WaitFor(message, Wait), screen.Render());
            Tap(screen, "(image closeblanc)");
        }

        private static void Membership(Screen screen)
        {
            // The text begins at the closing bracket of the item number, so it matches the tab
            // rendered as "[n] Membership" and not other text holding the word.
            Tap(screen, "] Membership");
            Assert.True(screen.WaitFor("<Send the request>", Wait), screen.Render());
        }

        /// <summary>
        /// Both pickers are set before sending and the result popup is closed afterwards, so
        /// several Request calls can run back to back on the same form.
        /// </summary>
        private static void Request(Screen screen, string type, string beneficiary, string message)
        {
            Pick(screen, "Certificate type", type);
            Pick(screen, "Beneficiary concerned", beneficiary);
            Tap(screen, "<Send the request>");
            Assert.True(screen.WaitFor(message, Wait), screen.Render());
            Tap(screen, "(image closeblanc)");
        }

        [Fact]
        public void ContactInformationShowsTheMemberAddressPhonesAndTheMaskedBankAccount()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var shown = screen.Render();
                Assert.Contains("Mme Alice MARTIN", shown);
                Assert.Contains("Born on: 12/03/1984", shown);
                // The stored address line is uppercase while the page shows it in title case (as
                // "7 Avenue De L Opera" in the address test), so the render is uppercased before
                // comparing.
                Assert.Contains(Stored(Alice, "LigneAdresse1"), shown.ToUpperInvariant());
                Assert.Contains(Stored(Alice, "CodePostal") + " ", shown);
                Assert.Contains(Stored(Alice, "Telephone"), shown);
                Assert.Contains(Stored(Alice, "Portable"), shown);
                Assert.Contains("MME ALICE MARTIN", shown);
                // Masked values are checked as exact text: this IBAN is shown ungrouped as 20 X
                // then its last four digits, and the word IBAN must not appear anywhere.
                Assert.Contains("XXXXXXXXXXXXXXXXXXXX1332", shown);
                Assert.Contains("XXXXXXXBXXX", shown);
                Assert.Contains("CAIXABANK MADRID", shown);
                Assert.Contains("To change your SWIFT/BIC code, send us a document", shown);
                Assert.DoesNotContain("IBAN", shown);
            }
        }

        [Fact]
        public void OnlyTheFirstBankAccountIsShownWithTheIbanMaskedAndGrouped()
        {
            // Adds a second bank account to Bruno's list; OnServer needs a result, so the lambda
            // returns 0. The finally block takes it out again.
            OnServer(Bruno, m => { m["Personne"]["RibListe"]["Rib"].AsArray().Add(new JsonObject { ["BIC"] = "BNPAFRPPXXX", ["IBAN"] = "FR7630004000031234567899876", ["DomiciliationBancaire"] = "BNP PARIBAS", ["TitulaireCompte"] = "M. BRUNO DURAND" }); return 0; });
            try
            {
                using (var screen = OpenAccount("bruno@example.com", "bruno123", "Mon compte", "Informations adhérent"))
                {
                    var shown = screen.Render();
                    // 27 characters masked but for the last four and split in fours: six groups
                    // (24 characters) then 3, so the visible 2345 straddles the last two groups.
                    Assert.Contains("XXXX XXXX XXXX XXXX XXXX XXX2 345", shown);
                    Assert.Contains("XXXXXXXPLYO", shown);
                    Assert.DoesNotContain("9876", shown);
                    Assert.DoesNotContain("BNP PARIBAS", shown);
                }
            }
            finally
            {
                // Removes the node at index 1 by reference, which is the account added above as
                // long as Bruno had a single account before.
                OnServer(Bruno, m => m["Personne"]["RibListe"]["Rib"].AsArray().Remove(m["Personne"]["RibListe"]["Rib"][1]));
            }
        }

        [Fact]
        public void ChangingTheAddressStoresItOnTheServerAndShowsItBack()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var phone = Stored(Alice, "Telephone");
                Edit(screen);
                Assert.Contains("[" + Field(screen, "Country") + "] picker: " + Stored(Alice, "LibPays"), screen.Render());
                Type(screen, "Address", "7 AVENUE DE L OPERA");
                Type(screen, "Building, residence", "");
                Type(screen, "Postcode", "75002");
                Type(screen, "City", "Paris");
                Pick(screen, "Country", "FRANCE");
                Confirm(screen, "Your contact details have been changed.");

                Assert.True(screen.WaitFor("Member information", Wait), screen.Render());
                // The page shows the new address in title case, one part per line, while the
                // server stores it uppercase with the country code of the picked country (FRANCE
                // gives FR). Alice's address is not put back after this test.
                Assert.Contains("7 Avenue De L Opera\n75002 Paris\nFrance\n", screen.Render());
                Assert.Equal("7 AVENUE DE L OPERA", Stored(Alice, "LigneAdresse1"));
                Assert.Equal("", Stored(Alice, "LigneAdresse2"));
                Assert.Equal("75002", Stored(Alice, "CodePostal"));
                Assert.Equal("PARIS", Stored(Alice, "Ville"));
                Assert.Equal("FR", Stored(Alice, "CodePays"));
                Assert.Equal("FRANCE", Stored(Alice, "LibPays"));
                Assert.Equal(phone, Stored(Alice, "Telephone"));
            }
        }

        [Fact]
        public void AddressChecksStopBeforeAnythingIsSentAndSayWhy()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                // JSON snapshot of the stored address; every refusal below must leave it
                // unchanged.
                var before = OnServer(Alice, m => m["Personne"]["Adresse"].ToJsonString());
                Edit(screen);
                Type(screen, "Address", "1 NEW STREET");

                // Network access is switched back right after the message; Dispose also restores
                // it if Confirm fails in between.
                StandInDevice.NetworkAccess = NetworkAccess.None;
                Confirm(screen, "No Internet connection. Check your connection and try again.");
                StandInDevice.NetworkAccess = NetworkAccess.Internet;

                // Each check is provoked in turn and its field made valid again before the next
                // one, so each message comes from one rule: an empty City, then a 4-digit
                // postcode, then a mobile without a leading 0 or +.
                Type(screen, "City", "");
                Confirm(screen, "Please fill in all the required fields (*).");
                Type(screen, "City", "MADRID");

                Type(screen, "Postcode", "2800");
                Confirm(screen, "The postcode must have 5 or 6 digits.");
                Type(screen, "Postcode", "28004");

                Type(screen, "Mobile phone number", "612345678");
                Confirm(screen, "The phone number is not valid: it must start with 0 or +.");

                // After four refusals the form is still open and the server address is unchanged,
                // so no request got through.
                Assert.Contains("Change my contact details", screen.Render());
                Assert.Equal(before, OnServer(Alice, m => m["Personne"]["Adresse"].ToJsonString()));
            }
        }

        [Fact]
        public void NothingChangedSendsNothingAndChangedPhonesSendOnlyThePhones()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                // The form is opened first, so it holds the server's values as they were before
                // they are changed behind it.
                Edit(screen);
                // Behind the app's back: a request would overwrite these with the app's values.
                var (line1, mobile) = OnServer(Alice, m =>
                {
                    var a = m["Personne"]["Adresse"];
                    var old = (Data.Str(a["LigneAdresse1"]), Data.Str(a["Portable"]));
                    a["LigneAdresse1"] = "4 BACK OFFICE STREET";
                    a["Portable"] = "+34600000000";
                    return old;
                });
                try
                {
                    // Both server values surviving this Confirm shows that an untouched form sends
                    // no request.
                    Confirm(screen, "Your contact details have been changed.");
                    Assert.Equal("4 BACK OFFICE STREET", Stored(Alice, "LigneAdresse1"));
                    Assert.Equal("+34600000000", Stored(Alice, "Portable"));

                    Assert.True(screen.WaitFor("Member information", Wait), screen.Render());
                    Edit(screen);
                    // Only the mobile changes now: it reaches the server while the back-office
                    // address line stays, so the phones are sent without the address.
                    Type(screen, "Mobile phone number", "+34699887766");
                    Confirm(screen, "Your contact details have been changed.");
                    Assert.Equal("+34699887766", Stored(Alice, "Portable"));
                    Assert.Equal("4 BACK OFFICE STREET", Stored(Alice, "LigneAdresse1"));
                    // The phone answer's address replaces the app's copy.
                    Assert.True(screen.WaitFor("4 Back Office Street", Wait), screen.Render());
                }
                finally
                {
                    // Only the address line is put back; Alice's mobile keeps the number typed
                    // above.
                    OnServer(Alice, m => m["Personne"]["Adresse"]["LigneAdresse1"] = line1);
                }
            }
        }

        [Fact]
        public void PhonesAreComparedWithTheAddressTheServerSendsBack()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                Edit(screen);
                // Read after Edit, so the form holds this landline while the server's is replaced
                // behind it.
                var phone = Stored(Alice, "Telephone");
                OnServer(Alice, m => m["Personne"]["Adresse"]["Telephone"] = "+34900000000");
                Type(screen, "City", "TOLEDO");
                Type(screen, "Postcode", "45001");
                // Only city and postcode change, yet the stored landline returns to the form's
                // value: the address answer carries +34900000000, which differs from the form, so
                // the phones are sent too.
                Confirm(screen, "Your contact details have been changed.");

                Assert.Equal("TOLEDO", Stored(Alice, "Ville"));
                Assert.Equal(phone, Stored(Alice, "Telephone"));
                Assert.True(screen.WaitFor("45001 Toledo", Wait), screen.Render());
            }
        }

        [Fact]
        public void ARefusedAddressSaysSoAndDoesNotSendThePhones()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var before = OnServer(Alice, m => m["Personne"]["Adresse"].ToJsonString());
                var store = Store;
                JsonNode portugal;
                // PT is taken out of the country list under the lock, which the test expects to
                // make the address request fail; finally restores it before the assertions, so a
                // failure leaves it in place.
                lock (store.Gate)
                {
                    portugal = store.Countries["PT"];
                    store.Countries.Remove("PT");
                }
                try
                {
                    Edit(screen);
                    Type(screen, "City", "LISBOA");
                    // Six digits, inside the 5-or-6-digit rule, so the refusal does not come from
                    // the form checks.
                    Type(screen, "Postcode", "110000");
                    Pick(screen, "Country", "PORTUGAL");
                    Type(screen, "Mobile phone number", "+351912345678");
                    Confirm(screen, "Something went wrong. Please try again later.");
                }
                finally
                {
                    lock (store.Gate)
                        store.Countries["PT"] = portugal;
                }
                Assert.Contains("Change my contact details", screen.Render());
                // The mobile typed above is absent from the server too: after a refused address
                // the phones are not sent.
                Assert.Equal(before, OnServer(Alice, m => m["Personne"]["Adresse"].ToJsonString()));
            }
        }

        [Fact]
        public void MembershipsListTheirBeneficiariesAndABeneficiaryShowsHisCover()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                Membership(screen);
                var shown = screen.Render();
                // A group line ends with moins.png when open and plus.png when closed; only the
                // first group is open, so only its contract number appears.
                Assert.Contains("QUALAREL ASSURANCES | Santé Expat Monde Famille | (image moins.png)", shown);
                Assert.Contains("QUALAREL PREVOYANCE | Prévoyance Expat Individuelle | (image plus.png)", shown);
                Assert.Contains("EXI-SANTE-2024", shown);
                Assert.DoesNotContain("EXI-PREV-2022", shown);
                foreach (var name in new[] { "Alice", "Thomas", "Lea", "Hugo" })
                    Assert.Contains(name + " MARTIN | Covered since 01/01/2021", shown);

                Tap(screen, "Hugo MARTIN");
                Assert.True(screen.WaitFor("Period of cover:", Wait), screen.Render());
                shown = screen.Render();
                Assert.Contains("Enfant", shown);
                Assert.Contains("02/05/2003", shown);
                Assert.Contains("Covered from 01/01/2021 to 31/08/2025", shown);

                screen.Do("back");
                Assert.True(screen.WaitFor("<Send the request>", Wait), screen.Render());
                Tap(screen, "QUALAREL PREVOYANCE");
                Assert.True(screen.WaitFor("EXI-PREV-2022", Wait), screen.Render());
                Assert.Contains("Alice MARTIN | Covered since 01/06/2022", screen.Render());
            }
        }

        [Fact]
        public void AGroupTapCollapsesItsGroupAndACoveredBeneficiaryHasAnOpenPeriod()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                Membership(screen);
                // Each tap on the group name toggles it: the first closes it (plus.png, no
                // beneficiary lines), the second opens it again.
                Tap(screen, "QUALAREL ASSURANCES");
                Assert.True(screen.WaitFor("Santé Expat Monde Famille | (image plus.png)", Wait), screen.Render());
                Assert.DoesNotContain("Lea MARTIN |", screen.Render());
                Tap(screen, "QUALAREL ASSURANCES");
                Assert.True(screen.WaitFor("Lea MARTIN |", Wait), screen.Render());

                Tap(screen, "Lea MARTIN |");
                Assert.True(screen.WaitFor("Period of cover:", Wait), screen.Render());
                // Lea has no end date, so her detail shows Covered since and no Covered from ...
                // to.
                Assert.Contains("Covered since 01/01/2021", screen.Render());
                Assert.DoesNotContain("Covered from", screen.Render());
            }
        }

        [Fact]
        public void ATerminationCertificateIsRequestedAndMailedToTheUser()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var mails = Mails("alice@example.com");
                Membership(screen);
                // Hugo's cover has ended (31/08/2025 above), so a termination certificate can be
                // issued for him.
                Request(screen, "Termination certificate", "Hugo MARTIN", "Your request has been received. The certificate will be sent to: alice@example.com");

                var store = Store;
                lock (store.Gate)
                {
                    Assert.Equal(mails + 1, store.Outbox.Count(x => x.To == "alice@example.com"));
                    Assert.Equal("CertificatRadiation.pdf", store.Outbox.Last(x => x.To == "alice@example.com").AttachmentName);
                }
            }
        }

        [Fact]
        public void CertificatesThatCannotBeIssuedAreRefusedBeforeAsking()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var mails = Mails("alice@example.com");
                Membership(screen);
                // Three refusals, each from a different rule: membership for Hugo, whose cover
                // ended; termination for all beneficiaries at once; termination for Lea, who is
                // still covered.
                Request(screen, "Membership certificate", "Hugo MARTIN", "This beneficiary is no longer covered: a membership certificate cannot be issued.");
                Request(screen, "Termination certificate", "All beneficiaries", "A termination certificate can only be requested for one beneficiary.");
                Request(screen, "Termination certificate", "Lea MARTIN", "This beneficiary is still covered: a termination certificate cannot be issued.");
                Assert.Equal(mails, Mails("alice@example.com"));
            }
        }

        [Fact]
        public void InFrenchAMembershipCertificateForAllIsAskedAsAMembershipCertificate()
        {
            using (var screen = OpenAccount("bruno@example.com", "bruno123", "Mon compte", "Informations adhérent"))
            {
                var mails = Mails("bruno@example.com");
                Tap(screen, "] Adhésion");
                Assert.True(screen.WaitFor("<Envoyer la demande>", Wait), screen.Render());
                // The French form opens with these two choices already made, and sending it
                // unchanged must mail AttestationAdhesion.pdf.
                Assert.Contains("picker: Certificat d'adhésion", screen.Render());
                Assert.Contains("picker: Tous les bénéficiaires", screen.Render());
                Tap(screen, "<Envoyer la demande>");
                Assert.True(screen.WaitFor("Le certificat sera envoyé à l'adresse : bruno@example.com", Wait), screen.Render());

                var store = Store;
                lock (store.Gate)
                {
                    Assert.Equal(mails + 1, store.Outbox.Count(x => x.To == "bruno@example.com"));
                    Assert.Equal("AttestationAdhesion.pdf", store.Outbox.Last(x => x.To == "bruno@example.com").AttachmentName);
                }
            }
        }

        [Fact]
        public void TheEmailAlertSwitchIsSentAndKept()
        {
            using (var screen = OpenAccount("bruno@example.com", "bruno123", "Mon compte", "Informations adhérent"))
            {
                // Reads the Indicateur of one of Bruno's e-services; the test treats O as on and
                // anything else as off.
                string Indicator(string service) => OnServer(Bruno, m => Data.Str(m["Personne"][service]["Indicateur"]));
                var wasOn = Indicator("AlerteMail") == "O";
                var statements = Indicator("Dematerialisation");
                Tap(screen, "] E-services");
                Assert.True(screen.WaitFor("Recevoir l'alerte e-mail", Wait), screen.Render());
                var shown = screen.Render();
                // A single switch on the tab makes the lookup by "switch: " below unambiguous.
                Assert.Single(Regex.Matches(shown, "switch: "));
                Assert.Contains("switch: " + (wasOn ? "on" : "off"), shown);
                Assert.Contains("Vous recevez un e-mail pour chaque remboursement versé", shown);
                Assert.DoesNotContain("chèque", shown);

                screen.Do("toggle " + Number(screen, "switch: "));
                // Idle waits for the change to finish before the server is read; only AlerteMail
                // flips, Dematerialisation keeps its value.
                Idle(screen);
                Assert.Equal(wasOn ? "N" : "O", Indicator("AlerteMail"));
                Assert.Equal(statements, Indicator("Dematerialisation"));

                Tap(screen, "] Coordonnées");
                Assert.True(screen.WaitFor("Informations adhérent", Wait), screen.Render());
                Tap(screen, "] E-services");
                Assert.True(screen.WaitFor("switch: " + (wasOn ? "off" : "on"), Wait), screen.Render());
            }
        }

        [Fact]
        public void AMemberWithoutAnEmailAlertRecordSeesItOffAndTurnsItOn()
        {
            // A fresh member whose Personne has no AlerteMail at all; the part of the returned
            // e-mail before @ serves as the member Id for OnServer.
            var email = NewMember(member => member["Personne"].AsObject().Remove("AlerteMail"));
            var id = email.Split('@')[0];
            using (var screen = OpenAccount(email, "secret1"))
            {
                Tap(screen, "] E-services");
                Assert.True(screen.WaitFor("switch: off", Wait), screen.Render());
                screen.Do("toggle " + Number(screen, "switch: "));
                Idle(screen);
                Assert.Equal("O", OnServer(id, m => Data.Str(m["Personne"]["AlerteMail"]["Indicateur"])));
                Assert.DoesNotContain("---- popup", screen.Render());
                Assert.Contains("switch: on", screen.Render());
            }
        }

        [Fact]
        public void AFailedEmailAlertChangeTurnsTheSwitchBackAndSaysSo()
        {
            using (var screen = OpenAccount("alice@example.com", "alice123"))
            {
                var indicator = OnServer(Alice, m => Data.Str(m["Personne"]["AlerteMail"]["Indicateur"]));
                var state = indicator == "O" ? "on" : "off";
                Tap(screen, "] E-services");
                Assert.True(screen.WaitFor("switch: " + state, Wait), screen.Render());

                var api = Commons.Settings.ApiUrl;
                // Points the app at a local address where the request cannot succeed; the URL is
                // restored in finally before the asserts, so later tests that share the setting
                // still reach the server.
                Commons.Settings.ApiUrl = "http://127.0.0.1:9/adp/v1";
                try
                {
                    screen.Do("toggle " + Number(screen, "switch: "));
                    Assert.True(screen.WaitFor("Something went wrong. Please try again later.", Wait), screen.Render());
                }
                finally
                {
                    Commons.Settings.ApiUrl = api;
                }
                Assert.Contains("switch: " + state, screen.Render());
                Assert.Equal(indicator, OnServer(Alice, m => Data.Str(m["Personne"]["AlerteMail"]["Indicateur"])));
            }
        }

        /// <summary>
        /// Checks the condition first, then every 100 ms until it holds (true) or more than Wait
        /// has passed (false); with a 20-second Wait that is about 200 checks at most.
        /// </summary>
        private static bool Eventually(Func<bool> condition)
        {
            for (var end = DateTime.UtcNow + Wait; !condition(); System.Threading.Thread.Sleep(100))
                if (DateTime.UtcNow > end)
                    return false;
            return true;
        }
    }
}
