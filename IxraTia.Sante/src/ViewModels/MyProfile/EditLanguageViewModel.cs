/*
 * Marks which of two languages, "FRA" or "ENG", is stored in preferences with the value 1 and the
 * other with 0.3, and sends a change request when the user picks the other language. The server's
 * trimmed reply code decides the outcome. "O" stores the language, updates the culture and
 * broadcasts the change. "F004" asks the user to confirm and resends the request with the
 * confirmation flag. Any other code shows a message. The title is reloaded whenever a
 * "ChangeLanguage" message arrives.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyProfile
{
    public class EditLanguageViewModel : BaseViewModel
    {
        /// <summary>
        /// _userLanguage is the language the server last accepted; _selectedLanguage is the most
        /// recent pick.
        /// </summary>
        private string _userLanguage;
        private string _selectedLanguage;
        private double _isEnSelected;
        private double _isFrSelected;

        private ICommand _onSelectCommand;

        public EditLanguageViewModel(INavigation navigation) : base(navigation)
        {
            Title = Resources["MyProfile"];
            // With no stored preference this is empty, so both languages get 0.3.
            _selectedLanguage = _userLanguage = Preferences.Get("language", string.Empty);
            IsFrSelected = _userLanguage == "FRA" ? 1 : 0.3;
            IsEnSelected = _userLanguage == "ENG" ? 1 : 0.3;

            // Removing any earlier subscription for this instance first keeps a single handler.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = Resources["MyProfile"];
            });
        }

        #region properties

        public double IsEnSelected
        {
            get => _isEnSelected;
            set
            {
                _isEnSelected = value;
                RaisePropertyChanged(nameof(IsEnSelected));
            }
        }

        public double IsFrSelected
        {
            get => _isFrSelected;
            set
            {
                _isFrSelected = value;
                RaisePropertyChanged(nameof(IsFrSelected));
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public ICommand OnSelectCommand =>
            _onSelectCommand ?? (_onSelectCommand = new Command(async x => await DoOnSelectCommand(x)));

        #endregion

        #region commands

        private async Task DoOnSelectCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                IsBusy = true;

                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }

                // The command parameter must be a language code string; picking the current
                // language returns without a request.
                _selectedLanguage = (string)param;

                if (_selectedLanguage == _userLanguage)
                    return;

                await SendRequest(_selectedLanguage, false);
            }
            catch (Exception e)
            {
                await SetExceptionAndShowMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// isConfirmation is false on the first call and true only on the resend after an "F004"
        /// reply.
        /// </summary>
        private async Task SendRequest(string language, bool isConfirmation)
        {
            string resultValue = await _dataTransferHandlerService.SendNewLanguageAsync(_userLanguage, language, isConfirmation);
            // A null or empty reply gets the same message as "E001".
            if (string.IsNullOrEmpty(resultValue))
            {
                await _navigation.PushPopupAsync(
                    new PopupAlertView(_navigation, Resources["MyProfile_email_msg_E001"], Resources["MyProfile_email_msg_E001_title"]));
                return;
            }

            // Trimmed so that a padded code such as "O " still matches its case.
            var result = resultValue.Trim();
            switch (result)
            {
                case "O":
                    Preferences.Set("language", language);
                    // Both fields are set before the comparison. Example: language "ENG" gives
                    // IsFrSelected 0.3 and IsEnSelected 1.
                    IsFrSelected = (_selectedLanguage = _userLanguage = language) == "FRA" ? 1 : 0.3;
                    IsEnSelected = _selectedLanguage == "ENG" ? 1 : 0.3;
                    Constants.CultureInfo = language == "FRA" ? "FR" : "EN";
                    // The culture is stored as "FR"/"EN" and broadcast as "fr"/"en"; any language
                    // other than "FRA" maps to English.
                    MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(language == "FRA" ? "fr" : "en"));
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_language_msg_success"], Resources["MyProfile_language_msg_success_title"]));
                    // Every "ChangeLanguage" subscriber reloads its labels, this view model's
                    // title included.
                    MessagingCenter.Send<object, string>(this, "ChangeLanguage", "Refresh");
                    break;
                case "E001":
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_email_msg_E001"], Resources["MyProfile_email_msg_E001_title"]));
                    break;
                case "F001":
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_email_msg_F001"], Resources["MyProfile_email_msg_F001_title"]));
                    break;
                case "F002":
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_email_msg_F002"], Resources["MyProfile_email_msg_F002_title"]));
                    break;
                case "F003":
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_language_msg_F003"], Resources["MyProfile_language_msg_F003_title"]));
                    break;
                case "F004":
                    // The popup completes tcs with the user's answer, and the method waits on it;
                    // cancelling leaves the language unchanged.
                    var tcs = new TaskCompletionSource<bool>();
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MyProfile_language_msg_F004"], Resources["MyProfile_language_msg_F004_title"],
                        Resources["MyProfile_email_msg_F004_confirm"], Resources["MyProfile_email_msg_F004_cancel"], tcs));
                    var confirm = await tcs.Task;
                    if (!confirm)
                    {
                        return;
                    }
                    // The reply to the confirmed request goes through this same switch.
                    await SendRequest(language, true);
                    break;
                default:
                    await _navigation.PushPopupAsync(
                        new PopupAlertView(_navigation, Resources["MyProfile_email_msg_E001"], Resources["MyProfile_email_msg_E001_title"]));
                    break;
            }
        }
        #endregion
    }
}
