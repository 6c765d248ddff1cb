/*
 * Drives the signed-in app through its side menu and the pages behind it. Each step taps a
 * numbered item on the rendered screen, waits for a page header or text, and checks the
 * StandInDevice log of browser, dialer, SMS, mail and permission requests. One member sees English
 * texts and has secure messaging; the other sees French texts and has no messaging. Tests that
 * change the server's contacts hold the store's Gate for each change and restore the data in
 * finally. Dispose puts the permission answer and network access back, so every test starts on a
 * granted, online phone.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Droid.Customs;
using IxraTia.Sante.ViewModels;
using StandIn.Phone;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace IxraTia.Sante.Tests
{
    /// <summary>Side menu, FAQ, contact, secure messaging, emergency, useful links and numbers, legal notice.</summary>
    [Collection("Phone")]
    public class MenuTests : PhoneTest
    {
        /// <summary>
        /// Upper bound for each WaitFor and for Idle. A slow page fails the test after this long
        /// instead of hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        /// <summary>
        /// The device settings are reset before the base class deletes the phone directory, so a
        /// test that denies permissions or cuts the network leaves nothing behind.
        /// </summary>
        public override void Dispose()
        {
            StandInDevice.PermissionAnswer = PermissionStatus.Granted;
            StandInDevice.NetworkAccess = NetworkAccess.Internet;
            base.Dispose();
        }

        [Fact]
        public void EachMenuEntryReachesItsPageAndTheHeaderBackButtonReturnsToTheDashboard()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                // The menu icon opens the side menu. This member's menu lists the legal notice but
                // has no first-aid entry.
                Tap(screen, "(image menubleu)");
                var menu = screen.Render();
                Assert.Contains("Legal notice", menu);
                Assert.DoesNotContain("First aid", menu);

                var entries = new[]
                {
                    ("My profile", "MyProfileMenuView"), ("Send a document", "MsxMailboxView"), ("My account", "MyAccountView"),
                    ("My reimbursements", "ReimbursementsView"), ("My benefits", "MesGarantiesView"), ("FAQ", "FAQView"),
                    ("Contact us", "ContactUsView"), ("Useful links and numbers", "UsefulLinksAndNumbersView"), ("Legal notice", "MentionsView"),
                };
                // Each entry opens its page, waits for its header and for the spinner to go (a
                // busy page ignores back), goes back to the dashboard, and reopens the menu for
                // the next entry.
                foreach (var (entry, page) in entries)
                {
                    Tap(screen, entry);
                    Assert.True(screen.WaitFor("---- " + page + " ----", Wait), screen.Render());
                    Idle(screen);
                    Tap(screen, "(image arrowback)");
                    // The entry's name is put in the failure message, so a failing round shows
                    // which page did not return.
                    Assert.True(screen.WaitFor("---- DashboardView ----", Wait), entry + ":\n" + screen.Render());
                    Tap(screen, "(image menubleu)");
                }

                // This entry opens a placeholder popup instead of a page, and the close image
                // dismisses it.
                Tap(screen, "Find a hospital");
                Assert.True(screen.WaitFor("This feature will be available soon.", Wait), screen.Render());
                Tap(screen, "(image closeblanc)");
                Tap(screen, "(image menubleu)");
                Tap(screen, "FAQ");
                Assert.True(screen.WaitFor("---- FAQView ----", Wait));
                Tap(screen, "(image menubleu)");
                // Home must return to the dashboard from a page reached through the menu, not only
                // through the header back button.
                Tap(screen, "Home");
                Assert.True(screen.WaitFor("---- DashboardView ----", Wait), screen.Render());
            }
        }

        [Fact]
        public void TheFaqListsQuestionsBySectionAndItsAnswersLeadToTheirKeyOrAddress()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "FAQ");
                Assert.True(screen.WaitFor("Reimbursement : | How long is the process of reimbursement?", Wait), screen.Render());
                // Each frequent question renders as "section : | question", so counting those
                // lines gives seven questions.
                Assert.Equal(7, screen.Render().Split('\n').Count(l => l.Contains(" : | ")));

                Tap(screen, "How can I prepare for travel?");
                Assert.True(screen.WaitFor("You can find it by clicking here.", Wait), screen.Render());
                Assert.DoesNotContain("<font", screen.Render());
                // The link inside this answer opens the useful links page in the app, not the
                // browser.
                Tap(screen, "You can find it by clicking here.");
                Assert.True(screen.WaitFor("www.travel-advice.example", Wait), screen.Render());
                Assert.Contains("---- UsefulLinksAndNumbersView ----", screen.Render());
                Tap(screen, "(image arrowback)");

                Tap(screen, "Topics");
                Assert.True(screen.WaitFor("Customer service", Wait), screen.Render());
                // This member's topics do not include the Tiers-Payant section.
                Assert.DoesNotContain("Tiers-Payant", screen.Render());
                Tap(screen, "Customer service");
                Assert.True(screen.WaitFor("How can I update my email address?", Wait), screen.Render());
                var questions = screen.Render().Split('\n').Where(l => l.Contains("(image arrowvert)")).ToList();
                // The text after the "[N] " item prefix is compared, so "[12] How can…" sorts as
                // "How can…". Questions in a topic must come in ordinal order of that text.
                Assert.Equal(questions.OrderBy(q => q.Substring(q.IndexOf(']') + 2), StringComparer.Ordinal), questions);
                Tap(screen, "How can I update my email address?");
                Assert.True(screen.WaitFor("clicking here.", Wait), screen.Render());
                Tap(screen, "clicking here.");
                // This answer's link goes to the browser with the account details address, and no
                // in-app page opens.
                Assert.Equal(new("Browser", "https://extranet.example/fr/mon-compte/coordonnes"), StandInDevice.Shown.Last());

                Tap(screen, "Ask a question");
                Assert.True(screen.WaitFor("Could not find the answer to your question? Write to us.", Wait), screen.Render());
                // For a member with messaging, "Write to us" opens the secure mailbox page.
                Tap(screen, "<Write to us>");
                Assert.True(screen.WaitFor("---- MsxMailboxView ----", Wait), screen.Render());
            }
        }

        [Fact]
        public void ContactUsShowsTheTeamOfTheMemberFetchedOnceAndCallsItsNumber()
        {
            // The team object is taken from the live store, so the edits below change what the
            // server returns.
            var store = Store;
            JsonObject team;
            lock (store.Gate)
                team = store.Contacts["EQ-EXPAT"].AsObject();
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Constants.Contact = null; // kept for the app's process: start as a fresh process would
                try
                {
                    Tap(screen, "(image menubleu)");
                    Tap(screen, "Contact us");
                    // The team's phone number appears once the contact has loaded.
                    Assert.True(screen.WaitFor("01 45 67 89 00", Wait), screen.Render());
                    var shown = screen.Render();
                    // The address lines appear in order, each on its own line.
                    Assert.Contains("QUALAREL EXPAT - EQUIPE EXPAT MONDE\n24 Rue De La Paix\nCs 40001\n75002 Paris\nFrance\n", shown);
                    Assert.Contains("No extra charge: the price of a call from France.", shown);
                    Assert.Contains("<Write to us>", shown);
                    // Call is tapped only after the spinner is gone.
                    Idle(screen);
                    Tap(screen, "Call");
                    Assert.Equal(new("Dialer", "01 45 67 89 00"), StandInDevice.Shown.Last());

                    // Renaming the team on the server before going back tests caching: the second
                    // visit must still show the old name, so the team is fetched only once.
                    lock (store.Gate)
                        team["Destinataire"] = "QUALAREL EXPAT - NEW TEAM";
                    Tap(screen, "(image arrowback)");
                    Assert.True(screen.WaitFor("---- DashboardView ----", Wait));
                    // The dashboard's contact tile is a second way into the same page.
                    Tap(screen, "(image contact.png) | Contact us");
                    Assert.True(screen.WaitFor("01 45 67 89 00", Wait), screen.Render());
                    Assert.Contains("QUALAREL EXPAT - EQUIPE EXPAT MONDE", screen.Render());
                }
                finally
                {
                    // The team name is restored under the Gate even when an assertion fails,
                    // because the store is shared by the whole run.
                    lock (store.Gate)
                        team["Destinataire"] = "QUALAREL EXPAT - EQUIPE EXPAT MONDE";
                }
            }
        }

        [Fact]
        public void ContactUsWithoutTeamCardOrPhoneOrNetworkShowsWhatItCan()
        {
            var store = Store;
            JsonObject team;
            string phone;
            lock (store.Gate)
            {
                // The phone number is kept so finally can restore it after the test blanks it.
                team = store.Contacts["EQ-EUROPE"].AsObject();
                phone = (string)team["Telephone"];
            }
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                Constants.Contact = null;
                try
                {
                    // With no team on the server, the page shows the error popup and no address.
                    lock (store.Gate)
                        store.Contacts.Remove("EQ-EUROPE");
                    Tap(screen, "(image menubleu)");
                    Tap(screen, "Nous contacter");
                    Assert.True(screen.WaitFor("Une erreur est survenue. Veuillez réessayer plus tard.", Wait), screen.Render());
                    Assert.DoesNotContain("Adresse", screen.Render());
                    // The close image dismisses the error popup before the next step.
                    Tap(screen, "(image closeblanc)");

                    lock (store.Gate)
                    {
                        // The team is restored with an empty phone number. The address must show,
                        // but Call and "Nous écrire" are hidden when the number is empty.
                        team["Telephone"] = "";
                        store.Contacts["EQ-EUROPE"] = team;
                    }
                    Tap(screen, "(image menubleu)");
                    // This round goes home and uses the contact tile instead of the menu entry.
                    Tap(screen, "Accueil");
                    Tap(screen, "(image contact.png)");
                    Assert.True(screen.WaitFor("8 Quai Jean Moulin\nBp 2210\n69001 Lyon\nFrance", Wait), screen.Render());
                    Assert.DoesNotContain("Appeler", screen.Render());
                    Assert.DoesNotContain("Nous écrire", screen.Render());

                    // Clearing the cached contact and cutting the network forces a new fetch. That
                    // fetch fails with the no-connection message and shows no address.
                    Constants.Contact = null;
                    StandInDevice.NetworkAccess = NetworkAccess.None;
                    Tap(screen, "(image menubleu)");
                    Tap(screen, "Accueil");
                    Tap(screen, "(image contact.png)");
                    Assert.True(screen.WaitFor("Aucune connexion Internet.", Wait), screen.Render());
                    Assert.DoesNotContain("Lyon", screen.Render());
                }
                finally
                {
                    lock (store.Gate)
                    {
                        // Puts the number and the team back even when an assertion fails, so later
                        // tests see the original team.
                        team["Telephone"] = phone;
                        store.Contacts["EQ-EUROPE"] = team;
                    }
                }
            }
        }

        [Fact]
        public void SendADocumentOpensTheSecureMailboxThroughItsWebViewRenderer()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "Send a document");
                // The mailbox opens as a web page with a link back to the app.
                Assert.True(screen.WaitFor("(web page: https://msx.example/assets/extranet/prod/eim-embark.html)", Wait), screen.Render());
                Assert.Contains("Back to the app", screen.Render());
                // The mailbox's web view must be drawn by the custom renderer that Xamarin.Forms
                // registered for it.
                Assert.Equal(typeof(MsxWebViewRenderer), Xamarin.Forms.Internals.Registrar.Registered.GetHandlerType(typeof(MsxWebView)));
                // The four latest permission requests must be storage read, storage write, camera
                // and photos, in that order, all granted.
                Assert.Equal(new[] { "StorageRead: Granted", "StorageWrite: Granted", "Camera: Granted", "Photos: Granted" },
                    StandInDevice.Shown.Where(s => s.Key == "Permission").TakeLast(4).Select(s => s.Value));
                Idle(screen);

                // The back arrow from the mailbox returns to the dashboard.
                Tap(screen, "(image arrowback)");
                Assert.True(screen.WaitFor("---- DashboardView ----", Wait), screen.Render());
            }
        }

        [Fact]
        public void WithoutTheMessagingCapacitySendADocumentComposesAMailToTheClaimsOffice()
        {
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                Tap(screen, "(image menubleu)");
                // Without messaging the menu has no send-document entry, and the FAQ's "Nous
                // écrire" link composes a mail instead.
                Assert.DoesNotContain("Envoyer un document", screen.Render());
                Tap(screen, "FAQ");
                Tap(screen, "Poser une question");
                Tap(screen, "<Nous écrire>");
                // The mail goes to the claims office with an empty subject, and the mailbox page
                // never opens.
                Assert.Equal(new("Email", "To: claims.office@mailbox.example\nSubject: \n"), StandInDevice.Shown.Last());
                Assert.DoesNotContain("MsxMailboxView", screen.Render());
            }
        }

        [Fact]
        public void ARefusedPermissionStopsAtAMessageNamingTheExpatApp()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                // From here every permission request is refused.
                StandInDevice.PermissionAnswer = PermissionStatus.Denied;
                Tap(screen, "(image menubleu)");
                Tap(screen, "Send a document");
                Assert.True(screen.WaitFor("allow the Expat QUALAREL app to use storage", Wait), screen.Render());
                // The first refusal stops the sequence: storage read is refused, and storage write
                // is never asked while the answer is Denied.
                Assert.Equal("StorageRead: Denied", StandInDevice.Shown.Last(s => s.Key == "Permission").Value);
                Assert.DoesNotContain(StandInDevice.Shown, s => s.Value == "StorageWrite: Denied");
            }
        }

        [Fact]
        public void TheFaqShowsItsSpinnerAndHoldsTabsWhileAPartLoads()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "FAQ");
                // Waits for the frequent questions to load before switching tabs.
                Assert.True(screen.WaitFor("Reimbursement :", Wait), screen.Render());
                Tap(screen, "Topics");
                Assert.True(screen.WaitFor("Customer service | (image arrowvert)", Wait), screen.Render());
                Tap(screen, "Frequent questions");

                // Sending FAQIsBusy as true shows the spinner. While it is on, a tab tap is
                // ignored and the frequent questions stay shown.
                Device.BeginInvokeOnMainThread(() => MessagingCenter.Send("FAQIsBusy", string.Empty, true));
                Assert.True(screen.WaitFor("(loading...)", Wait), screen.Render());
                Tap(screen, "Topics");
                Assert.Contains("Reimbursement :", screen.Render());

                // Sending false clears the busy state, and after the spinner is gone the Topics
                // tab switches again.
                Device.BeginInvokeOnMainThread(() => MessagingCenter.Send("FAQIsBusy", string.Empty, false));
                Idle(screen);
                Tap(screen, "Topics");
                Assert.True(screen.WaitFor("Customer service | (image arrowvert)", Wait), screen.Render());
            }
        }

        [Fact]
        public void AFrenchMemberGetsTheFaqFedInFrenchForMailAndTheFrenchLegalNotice()
        {
            // This member gets French menu texts, French FAQ content and the French legal notice,
            // and has no emergency entry.
            using (var screen = SignIn("bruno@example.com", "bruno123"))
            {
                Tap(screen, "(image menubleu)");
                Assert.DoesNotContain("Gestes d'urgence", screen.Render());
                Tap(screen, "FAQ");
                // French questions must replace the English ones, not be added to them.
                Assert.True(screen.WaitFor("Remboursement : | Quel est le délai de remboursement ?", Wait), screen.Render());
                Assert.DoesNotContain("Reimbursement", screen.Render());
                // The spinner must be gone before the tab tap counts.
                Idle(screen);
                Tap(screen, "Rubriques");
                Assert.True(screen.WaitFor("Service Client", Wait), screen.Render());
                // The French member's topics also lack the Tiers-Payant section.
                Assert.DoesNotContain("Tiers-Payant", screen.Render());
                Tap(screen, "Service Client");
                Assert.True(screen.WaitFor("Comment envoyer mes documents ?", Wait), screen.Render());
                Tap(screen, "Comment envoyer mes documents ?");
                Assert.True(screen.WaitFor("Vous avez la possibilité de nous contacter directement par email.", Wait), screen.Render());

                Tap(screen, "(image menubleu)");
                Tap(screen, "Mentions légales");
                // The French legal notice is a web page whose address differs from the English
                // one.
                Assert.True(screen.WaitFor("(web page: https://www.member-portal.example/mentions-legales-mobilite/)", Wait), screen.Render());
            }
        }

        [Fact]
        public void EmergencyGuidesShowTheirStepsAndTheAlertStepLeadsToTheNumbers()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                // The guides have no menu entry for this member, so OpenEmergency reaches them
                // through the navigation key.
                OpenEmergency(screen);
                Assert.True(screen.WaitFor("---- EmergencyView ----", Wait), screen.Render());
                var shown = screen.Render();
                // All six guide titles must appear on the emergency page.
                foreach (var guide in new[] { "GIVING HELP", "CHOKING", "HEAVY BLEEDING", "UNCONSCIOUSNESS", "RECOVERY POSITION", "CARDIAC ARREST" })
                    Assert.Contains(guide, shown);

                Tap(screen, "GIVING HELP");
                Assert.True(screen.WaitFor("---- EmergencyDetailView ----", Wait), screen.Render());
                // Steps render as "| number | title |". The first and fourth must both be listed.
                Assert.Contains("| 1 | Protect |", screen.Render());
                Assert.Contains("| 4 | Help |", screen.Render());
                // Tapping a step keeps the detail page open.
                Tap(screen, "| 1 | Protect |");
                Assert.Contains("---- EmergencyDetailView ----", screen.Render());
                Tap(screen, "See the USEFUL NUMBERS");
                Assert.True(screen.WaitFor("EUROPEAN EMERGENCY NUMBER", Wait), screen.Render());
                Assert.Contains("---- UsefulLinksAndNumbersView ----", screen.Render());
                // The numbers page opened from a guide shows numbers only, with no web links.
                Assert.DoesNotContain("www.", screen.Render());
            }
        }

        [Fact]
        public void UsefulLinksOpenInTheBrowserAndUsefulNumbersDialOrText()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "Useful links and numbers");
                Assert.True(screen.WaitFor("-- TRAVELLING AND LIVING ABROAD", Wait), screen.Render());
                Tap(screen, "Travel advice by country");
                // A useful link opens in the browser.
                Assert.Equal(new("Browser", "http://www.travel-advice.example"), StandInDevice.Shown.Last());

                OpenEmergency(screen);
                Tap(screen, "GIVING HELP");
                Tap(screen, "See the USEFUL NUMBERS");
                Assert.True(screen.WaitFor("POLICE", Wait), screen.Render());
                // The first Call dials the number shown, and the first "Send a text" starts a
                // message to its number.
                Tap(screen, "Call");
                Assert.Equal(new("Dialer", "17"), StandInDevice.Shown.Last());
                Tap(screen, "Send a text");
                Assert.Equal(new("SMS", "To: 114\n"), StandInDevice.Shown.Last());
            }
        }

        [Fact]
        public void TheLegalNoticeShowsTheEnglishPage()
        {
            using (var screen = SignIn("alice@example.com", "alice123"))
            {
                Tap(screen, "(image menubleu)");
                Tap(screen, "Legal notice");
                Assert.True(screen.WaitFor("(web page: https://www.member-portal.example/mobile-privacy-notice-terms-of-use/)", Wait), screen.Render());
                // The page title is the first line under the page header.
                Assert.Contains("---- MentionsView ----\nLegal notice\n", screen.Render());
            }
        }

        /// <summary>
        /// Runs the "emergency" key as the menu entry would: the menu removes that entry and no Expat screen shows
        /// the key, so a person cannot reach the guides.
        /// </summary>
        private static void OpenEmergency(Screen screen)
        {
            // Builds a view model on the current page's navigation and runs its navigate command
            // with the "emergency" key on the main thread, as a menu tap would.
            Device.BeginInvokeOnMainThread(() => new BaseViewModel(Application.Current.MainPage.Navigation).OnNavigateCommand.Execute("emergency"));
            Assert.True(screen.WaitFor("---- EmergencyView ----", Wait), screen.Render());
        }

        /// <summary>Waits until the page's spinner is gone (a busy page ignores its back button).</summary>
        private static void Idle(Screen screen)
        {
            // Checks the screen every 100 ms until the spinner is gone or Wait has passed. A
            // timeout just returns, so the next tap or assertion is where a stuck spinner shows
            // up.
            for (var end = DateTime.UtcNow + Wait; screen.Render().Contains("(loading...)") && DateTime.UtcNow < end;)
                System.Threading.Thread.Sleep(100);
        }
    }
}
