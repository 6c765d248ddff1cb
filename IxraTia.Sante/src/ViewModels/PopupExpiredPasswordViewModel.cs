/*
 * Backs a popup whose validate command opens a web address in the system browser and then pops the
 * popup, while close only pops it.
 */
using System;
using System.Threading.Tasks;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class PopupExpiredPasswordViewModel : BaseViewModel
    {
        public PopupExpiredPasswordViewModel(INavigation navigation) : base(navigation)
        {
        }

        public override async Task DoOnCloseCommand(object param)
        {
            await _navigation.PopPopupAsync();
        }

        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy) return;

                IsBusy = true;

                string uri = param as string;

                // The command parameter is either a key or an address. "witiwi" and "more" each
                // map to a fixed address, and any other string is opened as given.
                switch (uri)
                {
                    case "witiwi":
                        {
                            uri = "http://extranet.member-portal.example/account";
                            break;
                        }
                    case "more":
                        {
                            uri = "https://files.member-portal.example/Marketing/Flyers/Process_password.pdf";
                            break;
                        }
                }

                // Opens the system-preferred browser with its title hidden, a white toolbar and
                // dark controls. The popup is popped only after this call returns.
                await Browser.OpenAsync(uri, new BrowserLaunchOptions
                {
                    LaunchMode = BrowserLaunchMode.SystemPreferred,
                    TitleMode = BrowserTitleMode.Hide,
                    PreferredToolbarColor = Color.White,
                    PreferredControlColor = Color.FromHex("#333333")
                });

                await _navigation.PopPopupAsync();
            }
            catch (Exception ex)
            {
                // If opening fails, the pop is skipped, so the popup stays open while the error is
                // recorded, shown and logged.
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                await ShowExceptionOrErrorMessage("");
                _loggerService.Error(null, ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
