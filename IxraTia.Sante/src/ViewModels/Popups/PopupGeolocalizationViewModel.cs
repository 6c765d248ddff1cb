/*
 * Lists the names of the external networks held in Constants.ExternalNetworks; when one is picked
 * it opens a NetworkWebview on that network's URL. The title depends on IsSanteApp and is reloaded
 * on each "ChangeLanguage" message.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.Views.Geolocalization;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Popups
{
    public class PopupGeolocalizationViewModel : BaseViewModel
    {
        private ObservableCollection<string> _urls;
        public PopupGeolocalizationViewModel(INavigation navigation) : base(navigation)
        {
            SetDynamicLabels();

            // The names are copied once at construction; later changes to
            // Constants.ExternalNetworks do not show up in this list.
            Urls = new ObservableCollection<string>(Constants.ExternalNetworks.Select(x => x.NetworkName));

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        #region properties

        private void SetDynamicLabels()
        {
            Title = IsSanteApp ? Resources["BtnMenuFindDoctor"] : Resources["BtnMenuFindHospital"];
        }

        public ObservableCollection<string> Urls
        {
            get
            {
                return _urls;
            }
            set
            {
                _urls = value;
                RaisePropertyChanged(nameof(Urls));
            }
        }
        #endregion

        #region commands
        public override async Task DoOnBackCommand(object param)
        {
            // IsBusy is cleared before the page is popped so that a later command is not blocked.
            IsBusy = false;
            await _navigation.PopAsync();
        }

        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                IsBusy = true;

                // The command parameter is matched against NetworkName to find the URL to open.
                await _navigation.PushAsync(new NetworkWebview(Constants.ExternalNetworks.First(x => x.NetworkName == param).NetworkUrl));
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut
                {
                    Message = e.Message
                };

                // No specific message text is passed here.
                await ShowExceptionOrErrorMessage(string.Empty);
                _loggerService.Error(null, e);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
