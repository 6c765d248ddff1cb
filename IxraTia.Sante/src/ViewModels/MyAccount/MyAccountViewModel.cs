/*
 * Hosts the tabbed account screen and picks the child view shown for each tab key. Child view
 * models drive it through MessagingCenter: "Navigate" messages select a view, and
 * "MyAccountIsBusy" messages set IsTabsBusy, which blocks selection while a child is loading. Back
 * navigation from a sub-view goes to its parent view through that same message path. Each language
 * change rebuilds the tab titles and returns to the member view.
 */
using IxraTia.Sante.Views.MyAccount;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Constants = IxraTia.Sante.Commons.Constants;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class MyAccountViewModel : BaseTabViewModel
    {
        public MyAccountViewModel(INavigation navigation) : base(navigation)
        {
            SetDynamicLabels();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });

            // The subscriber is the string literal "MyAccount" rather than this, so unsubscribing
            // first removes a handler left by an earlier instance and only the newest instance
            // reacts.
            MessagingCenter.Unsubscribe<string, string>("MyAccount", "Navigate");
            MessagingCenter.Subscribe<string, string>("MyAccount", "Navigate", (sender, args) =>
            {
                // Only messages whose sender is exactly "MyAccount" select a view.
                if (sender == "MyAccount")
                {
                    // The busy flag is cleared first because DoOnSelectedItemCommand returns early
                    // while it is set, which would otherwise swallow a navigation request made by
                    // a child.
                    IsTabsBusy = false;
                    OnSelectedItemCommand.Execute(args);
                }
            });

            MessagingCenter.Unsubscribe<string, bool>("MyAccountIsBusy", "");
            MessagingCenter.Subscribe<string, bool>("MyAccountIsBusy", "", (sender, isBusy) =>
            {
                if (sender == "MyAccountIsBusy")
                {
                    IsTabsBusy = isBusy;
                }
            });
        }

        public override async Task DoOnSelectedItemCommand(object param)
        {
            try
            {
                if (IsTabsBusy) return;

                // Every tab is closed before the switch, so a known key leaves exactly one tab
                // open, while an unknown key leaves all of them closed and View unchanged.
                foreach (var tm in Tabs) tm.IsOpenned = false;

                switch (param as string)
                {
                    case "member":
                        Tabs[0].IsOpenned = true;
                        View = new MemberView();
                        break;
                    // "address" is a sub-view of the member tab, so it opens tab 0 just as
                    // "member" does.
                    case "address":
                        Tabs[0].IsOpenned = true;
                        View = new AddressChangeView();
                        break;
                    case "membership":
                        Tabs[1].IsOpenned = true;
                        View = new MembershipView();
                        break;
                    case "beneficiary":
                        Tabs[1].IsOpenned = true;
                        View = new BeneficiaryDetailsView();
                        break;
                    case "eservices":
                        Tabs[2].IsOpenned = true;
                        View = new EservicesView();
                        break;
                }
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
        }

        public override async Task DoOnBackCommand(object param)
        {
            // Sub-views step back to their parent view through the "Navigate" handler rather than
            // leaving the screen.
            if (View is AddressChangeView)
            {
                MessagingCenter.Send("MyAccount", "Navigate", "member");
            }
            else if (View is BeneficiaryDetailsView)
            {
                MessagingCenter.Send("MyAccount", "Navigate", "membership");
            }
            else
                await base.DoOnBackCommand(param);
        }

        private void SetDynamicLabels()
        {
            Title = Resources["BtnMenuAccount"];
            // A new collection replaces the old one, so any open state is reset to the first tab.
            Tabs = new ObservableCollection<Wrappers.TabModel>
            {
                new Wrappers.TabModel { Title = Resources["BtnAccountContactInfo"], IsOpenned = true },
                new Wrappers.TabModel { Title = Resources["BtnAccountMembershipInfo"], IsOpenned = false },
                new Wrappers.TabModel { Title = Resources["BtnAccountEServices"], IsOpenned = false },

                new Wrappers.TabModel { Title = Resources["BtnAccountContactInfo"], IsOpenned = false },
                new Wrappers.TabModel { Title = Resources["BtnAccountContactInfo"], IsOpenned = false },
                new Wrappers.TabModel { Title = Resources["BtnAccountMembershipInfo"], IsOpenned = false },
            };
            // Showing the member view here matches tab 0 being marked open, so a language change
            // returns to that view.
            View = new MemberView();
        }
    }
}
