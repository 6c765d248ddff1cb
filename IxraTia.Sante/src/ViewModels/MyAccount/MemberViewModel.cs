/*
 * Backs the member section of the account screen by showing the member's first bank record,
 * setting the bank texts, and turning modify taps into navigation requests for the account
 * container. Init runs on construction and again on every "ChangeLanguage" message, so the texts
 * follow the current language. While it runs, it reports busy through the "MyAccountIsBusy"
 * message, which MyAccountViewModel uses to block tab switches. Modify requests leave as
 * "Navigate" messages with the sender "MyAccount", and MyAccountViewModel turns them into a change
 * of view.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Constants = IxraTia.Sante.Commons.Constants;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class MemberViewModel : BaseViewModel
    {
        private bool _isBankVisible;
        private RIB _rib;
        private string _msgBank;
        private string _labelBankIban;
        private string _linkToWitiwi;
        private ICommand _onModifyCommand;

        public MemberViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            // Removing this instance's earlier subscription first keeps Init from being registered
            // twice, which would make it run twice per language change.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Init();
            });
        }

        /// <summary>
        /// The only await is inside the catch, so a successful run finishes before the constructor
        /// returns, and a failure is handled here because an async void method cannot be awaited by
        /// its caller.
        /// </summary>
        private async void Init()
        {
            try
            {
                // MyAccountViewModel matches this sender and empty message name and copies the
                // flag into IsTabsBusy, and the finally block always clears it, even after a
                // failure.
                MessagingCenter.Send("MyAccountIsBusy", "", true);

                // Only the first entry is used; a null RIBs, a null list or an empty one yields
                // null, so the bank block stays hidden.
                Rib = Member.Person.RIBs?.RIBs?.FirstOrDefault();
                IsBankVisible = Rib != null;

                // Outside the Sante app, every "IBAN" in the resource text becomes "SWIFT/BIC
                // code", and text without that word is left as it is.
                MsgBank = IsSanteApp ? Resources["LblMsgBank"] : Resources["LblMsgBank"].Replace("IBAN", "SWIFT/BIC code");
                LblBankIban = IsSanteApp ? Resources["LblBankIban"] : Resources["LblBankIban"].Replace("IBAN", "SWIFT/BIC code");
                LinkToWitiwi = "https://www.members-portal.example";
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
            }
        }

        public bool IsBankVisible
        {
            get => _isBankVisible;
            set
            {
                _isBankVisible = value;
                RaisePropertyChanged(nameof(IsBankVisible));
            }
        }

        public RIB Rib
        {
            get => _rib;
            set
            {
                _rib = value;
                RaisePropertyChanged(nameof(Rib));
            }
        }

        public string MsgBank
        {
            get => _msgBank;
            set
            {
                _msgBank = value;
                RaisePropertyChanged(nameof(MsgBank));
            }
        }

        public string LblBankIban
        {
            get => _labelBankIban;
            set
            {
                _labelBankIban = value;
                RaisePropertyChanged(nameof(LblBankIban));
            }
        }

        public string LinkToWitiwi
        {
            get => _linkToWitiwi;
            set
            {
                _linkToWitiwi = value;
                RaisePropertyChanged(nameof(LinkToWitiwi));
            }
        }

        public ICommand OnModifyCommand
        {
            // The command is built on first access and then reused, so bindings always get the
            // same instance.
            get => _onModifyCommand ?? (_onModifyCommand = new Command(async x => await DoOnModifyCommand(x)));
        }

        private async Task DoOnModifyCommand(object param)
        {
            try
            {
                // A tap while the view model is busy is ignored rather than queued.
                if (IsBusy) return;

                // A parameter that is not a string becomes null, so it matches no case, and
                // neither does an unknown key; in both cases nothing is sent.
                switch (param as string)
                {
                    case "address":
                        // MyAccountViewModel's "Navigate" handler runs its selection command with
                        // this key, which swaps in the address change view under the first tab.
                        MessagingCenter.Send("MyAccount", "Navigate", "address");
                        break;

                    case "password":
                        MessagingCenter.Send("MyAccount", "Navigate", "password");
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
    }
}
