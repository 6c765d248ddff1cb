/*
 * Backs a popup whose links open in the system-preferred browser, with a white toolbar and a
 * hidden page title. The command is created lazily and reused. Any failure to open, including a
 * null parameter, is recorded in Constants, shown as the service-down message and logged.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
	public class PopupPageViewModel : BaseViewModel
	{
		#region Private fields

		private ICommand _onLinkCommand;

        #endregion

        #region Public properties

        /// <summary>
        /// Created once on first access so that bindings always get the same Command instance.
        /// </summary>
        public ICommand OnLinkCommand => _onLinkCommand ?? (_onLinkCommand = new Command(async x => await DoOnLinkCommand(x)));

        #endregion

        #region Constructor

        public PopupPageViewModel(INavigation navigation) : base(navigation)
		{
		}

		#endregion

		#region Commands

        private async Task DoOnLinkCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                string url = param.ToString();
                // An empty string opens nothing, and the command ends quietly.
                if (!string.IsNullOrEmpty(url))
                {
                    await Browser.OpenAsync(url, new BrowserLaunchOptions
                    {
                        LaunchMode = BrowserLaunchMode.SystemPreferred,
                        PreferredToolbarColor = Color.White,
                        PreferredControlColor = Color.FromHex("#333333"),
                        TitleMode = BrowserTitleMode.Hide
                    });
                }
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Statut { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

		#endregion
	}
}
