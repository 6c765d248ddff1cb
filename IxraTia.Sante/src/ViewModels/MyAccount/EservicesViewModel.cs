/*
 * Drives two switches, one for email alerts and one for dematerialised statements. Each starts
 * from the member's stored "O"/"N" indicator, and each user toggle is sent to the server. A setter
 * runs OnSwitchCommand only when the new value differs from the stored indicator.
 * DoOnSwitchCommand calls SendEServicesAsync; on success it writes the new indicator back, and on
 * failure it flips the switch back. The flipped value then matches the indicator again, so the
 * setter does not send a second request. Work is bracketed by "MyAccountIsBusy" true/false
 * messages, and Init runs again on "ChangeLanguage".
 */
using System;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class EservicesViewModel : BaseViewModel
    {
        private string _msgEmailNotification;

        private bool _isEmailNotification;

        private bool _isStatements;

        private ICommand _onSwitchCommand;

        public EservicesViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Init();
            });
        }

        /// <summary>
        /// Init is async void, so it catches its own exceptions. The values it assigns equal the
        /// stored indicators, so the setters do not start a server call.
        /// </summary>
        private async void Init()
        {
            try
            {
                MessagingCenter.Send("MyAccountIsBusy", "", true);

                // A missing EmailAlert makes the comparison false, which leaves the switch off.
                IsEmailNotification = Member.Person.EmailAlert?.Indicateur == "O";

                IsStatements = Member.Person.Dematerialisation?.Indicateur == "O";

                // Both branches use MsgEmailNotification2. Outside the Sante app, one exact French
                // fragment is removed with Replace; if the text does not contain that fragment, it
                // is left unchanged.
                MsgEmailNotification = IsSanteApp ? Resources["MsgEmailNotification2"] : Resources["MsgEmailNotification2"].Replace("(si vous avez opté pour le virement automatique) ou envoyé par chèque", "");
            }
            catch (Exception exc)
            {
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage("");
                _loggerService.Error(exc);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
            }
        }

        public string MsgEmailNotification
        {
            get
            {
                return _msgEmailNotification;
            }
            set
            {
                _msgEmailNotification = value;
                RaisePropertyChanged();
            }
        }

        public bool IsEmailNotification
        {
            get
            {
                return _isEmailNotification;
            }
            set
            {
                _isEmailNotification = value;
                RaisePropertyChanged();

                // Example: the stored indicator is "O" and the user switches off, so false != true
                // and the "email" command runs. When Init or a revert sets the value back to true,
                // true == true and nothing is sent.
                if (_isEmailNotification != (Member.Person.EmailAlert?.Indicateur == "O"))
                    OnSwitchCommand.Execute("email");
            }
        }

        public bool IsStatements
        {
            get
            {
                return _isStatements;
            }
            set
            {
                _isStatements = value;
                RaisePropertyChanged();

                if (_isStatements != (Member.Person.Dematerialisation?.Indicateur == "O"))
                    OnSwitchCommand.Execute("statement");
            }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public ICommand OnSwitchCommand => _onSwitchCommand ?? (_onSwitchCommand = new Command(async x =>
        {
            await DoOnSwitchCommand(x);
        }));

        private async System.Threading.Tasks.Task DoOnSwitchCommand(object param)
        {
            try
            {
                // While IsBusy is set, the toggle returns without sending anything and without
                // reverting the switch.
                if (IsBusy)
                    return;

                MessagingCenter.Send("MyAccountIsBusy", "", true);

                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    // Nothing is sent, so the switch goes back to the stored indicator.
                    if (param as string == "email")
                        IsEmailNotification = !IsEmailNotification;
                    else if (param as string == "statement")
                        IsStatements = !IsStatements;

                    // The alert is shown only after the switch has been reverted, and nothing
                    // reaches the server.
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }

                // The default case leaves this starting value unused.
                Nullable<bool> result = true;

                switch (param as string)
                {
                    case "email":
                        // The first argument is true for email alerts here and false for
                        // statements below; the second is the switch's new state.
                        result = await _dataTransferHandlerService.SendEServicesAsync(true, IsEmailNotification);

                        // On success the EmailAlert object is created if it is missing. Its
                        // indicator is set to match the switch before any later setter compares
                        // against it.
                        if (result ?? false)
                            (Member.Person.EmailAlert ??= new DTOs.EmailAlert()).Indicateur = IsEmailNotification ? "O" : "N";

                        // An expired session returns before the revert, so the switch keeps the
                        // user's value. For email, the indicator has already been updated when the
                        // result was true.
                        if (Constants.IsExpiredSession)
                            return;
                        else if (result == null || !(bool)result)
                        {
                            // The indicator was not changed, so the reverted value equals it and
                            // the setter sends nothing.
                            IsEmailNotification = !IsEmailNotification;

                            if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                                return;
                        }

                        break;
                    case "statement":
                        result = await _dataTransferHandlerService.SendEServicesAsync(false, IsStatements);

                        // Unlike the email branch, the session check comes before the indicator
                        // update, so an expired session never writes the statements indicator.
                        if (Constants.IsExpiredSession)
                            return;
                        else if (result != null && (bool)result)
                            (Member.Person.Dematerialisation ??= new DTOs.Dematerialisation()).Indicateur = IsStatements ? "O" : "N";

                        if (result == null || !(bool)result)
                        {
                            // The revert brings the switch back in line with the unchanged
                            // Dematerialisation indicator, so no second request is sent.
                            IsStatements = !IsStatements;

                            if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                                return;
                        }

                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any exception, including one from a null Member.Person, ends here. The finally
                // block still clears the busy message.
                Constants.Exception = exc;
                Constants.Status = new Statut { Message = exc.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(exc);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", "", false);
            }
        }
    }
}
