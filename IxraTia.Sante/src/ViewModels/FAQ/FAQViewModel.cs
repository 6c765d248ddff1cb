/*
 * Drives the FAQ screen: a row of tabs and one current content view, switched by keys that arrive
 * as FAQ Navigate messages. Child views send those messages, the handler passes the key to
 * OnSelectedItemCommand, and DoOnSelectedItemCommand picks the highlighted tab and the view to
 * show. IsSectionNavigation records whether a question was opened from the common list or from a
 * section, so DoOnBackCommand can send the key that goes back one level. FAQIsBusy messages set
 * IsTabsBusy, which blocks tab switching while a child view is working. A language change rebuilds
 * the tabs and returns to the common questions.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views.FAQ;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.FAQ
{
    public class FAQViewModel : BaseTabViewModel
    {
        #region Attributs

        /// <summary>
        /// True while the user is inside the section branch; a question opened from there keeps the
        /// Sections tab highlighted and goes back to the section details.
        /// </summary>
        public bool IsSectionNavigation;

        #endregion

        #region Constructeur

        public FAQViewModel(INavigation navigation) : base(navigation)
        {
            SetDynamicLabels();

            // Unsubscribing first keeps a single ChangeLanguage handler for this instance.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });

            // These subscriptions use the strings "FAQ" and "FAQIsBusy" as subscriber instead of
            // this, so each new FAQViewModel removes the previous instance's handler and only the
            // latest instance reacts.
            MessagingCenter.Unsubscribe<string, string>("FAQ", "Navigate");
            MessagingCenter.Subscribe<string, string>("FAQ", "Navigate", (sender, args) =>
            {
                if (sender == "FAQ")
                {
                    // Navigation requests come from child views that have just sent FAQIsBusy
                    // true, so the flag is cleared here; otherwise DoOnSelectedItemCommand would
                    // return without switching.
                    IsTabsBusy = false;

                    OnSelectedItemCommand.Execute(args);
                }
            });

            MessagingCenter.Unsubscribe<string, bool>("FAQIsBusy", string.Empty);
            MessagingCenter.Subscribe<string, bool>("FAQIsBusy", string.Empty, (sender, isTabsBusy) =>
            {
                if (sender == "FAQIsBusy")
                {
                    IsTabsBusy = isTabsBusy;
                }
            });
        }

        #endregion

        #region Commandes (gestion des evenements)

        public override async Task DoOnSelectedItemCommand(object param)
        {
            try
            {
                // Ignores tab changes while a child view reports work in progress.
                if (IsTabsBusy) return;

                // All tabs are closed first, so exactly one is highlighted after a known key; an
                // unknown key leaves every tab closed and the view unchanged.
                foreach (var tm in Tabs) tm.IsOpenned = false;

                switch (param as string)
                {
                    case "common":
                        Tabs[0].IsOpenned = true;
                        View = Tabs[0].View;
                        IsSectionNavigation = false;
                        break;
                    case "section":
                        Tabs[1].IsOpenned = true;
                        View = Tabs[1].View;
                        IsSectionNavigation = true;
                        break;
                    // Section details have no tab of their own, so the Sections tab stays
                    // highlighted while a new SectionDetailView is shown.
                    case "sectionDetails":
                        Tabs[1].IsOpenned = true;
                        View = new SectionDetailView();
                        IsSectionNavigation = true;
                        break;
                    case "ask":
                        Tabs[2].IsOpenned = true;
                        View = Tabs[2].View;
                        IsSectionNavigation = false;
                        break;
                    // IsSectionNavigation is left as it was, so going back from the question can
                    // tell which list it came from. For example, after "sectionDetails" it is
                    // true, the Sections tab lights up, and back sends "sectionDetails" again.
                    case "question":
                        if (IsSectionNavigation)
                            Tabs[1].IsOpenned = true;
                        else
                            Tabs[0].IsOpenned = true;

                        View = new QuestionDetailView();
                        break;
                }
            }
            catch (Exception e)
            {
                await SetExceptionAndShowMessage(e);
            }
        }

        public override async Task DoOnBackCommand(object param)
        {
            // Back steps are sent as Navigate messages rather than run as direct calls, so they
            // pass through the handler that clears IsTabsBusy. A question goes back to the list it
            // came from, section details go back to the section list, and any other view uses the
            // base back behavior.
            if (View is QuestionDetailView)
            {
                if (IsSectionNavigation)
                    MessagingCenter.Send("FAQ", "Navigate", "sectionDetails");
                else
                    MessagingCenter.Send("FAQ", "Navigate", "common");
            }
            else if (View is SectionDetailView)
            {
                MessagingCenter.Send("FAQ", "Navigate", "section");
            }
            else
                await base.DoOnBackCommand(param);
        }
        #endregion

        #region Autres méthodes

        /// <summary>
        /// Rebuilds the title and tabs from Resources in the current language and resets to the
        /// common questions with the first tab open. Only the first three tabs carry a view; the
        /// last two have titles only, and no key in DoOnSelectedItemCommand opens them.
        /// </summary>
        private void SetDynamicLabels()
        {
            Title = Resources["BtnMenuFAQ"];

            Tabs = new ObservableCollection<TabModel>()
            {
                new TabModel(){Title = Resources["LblCommonQuestions"], IsOpenned = true, View = new CommonQuestionsView()},
                new TabModel(){Title = Resources["LblSections"], IsOpenned = false, View = new SectionView()},
                new TabModel(){Title = Resources["LblAskQuestion"], IsOpenned = false, View = new AskMyQuestionView()},
                new TabModel(){Title = Resources["LblAskQuestion"], IsOpenned = false},
                new TabModel(){Title = Resources["LblSections"], IsOpenned = false}
            };

            // This CommonQuestionsView is a separate instance from the one stored in the first
            // tab; choosing "common" later swaps in the tab's instance.
            View = new CommonQuestionsView();
            IsSectionNavigation = false;

            // Running this from SetDynamicLabels replaces the constructor's handler. A language
            // change shows the common questions again, under the first tab it opens.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = Resources["BtnMenuFAQ"];

                Tabs = new ObservableCollection<TabModel>()
                {
                    new TabModel(){Title = Resources["LblCommonQuestions"], IsOpenned = true, View = new CommonQuestionsView()},
                    new TabModel(){Title = Resources["LblSections"], IsOpenned = false, View = new SectionView()},
                    new TabModel(){Title = Resources["LblAskQuestion"], IsOpenned = false, View = new AskMyQuestionView()},
                    new TabModel(){Title = Resources["LblAskQuestion"], IsOpenned = false},
                    new TabModel(){Title = Resources["LblSections"], IsOpenned = false}
                };
                View = new CommonQuestionsView();
                IsSectionNavigation = false;
            });
        }

        #endregion
    }
}
