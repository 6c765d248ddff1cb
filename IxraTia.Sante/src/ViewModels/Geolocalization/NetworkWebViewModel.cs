/*
 * Backs a page that shows a web address passed to its constructor: Url holds it for binding, and
 * the title depends on the app flavor and the current language. The title is set once through Init
 * and again on each ChangeLanguage message.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Geolocalization
{
    public class NetworkWebViewModel : BaseViewModel
    {
        #region Attributs

        private string _url;

        #endregion

        #region Constructeur

        public NetworkWebViewModel(INavigation navigation, string url) : base(navigation)
        {
            Url = url;

            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        /// <summary>
        /// Init awaits only in its catch, so the title is already set when the constructor goes on.
        /// </summary>
        private async void Init()
        {
            try
            {
                IsBusy = true;

                SetDynamicLabels();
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

        #region Getters/Setters (Pour le Binding)

        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged("Url");
            }
        }

        #endregion

        #region Commandes (gestion des evenements)

        /// <summary>
        /// Pops the page from _navigation instead of using the base back behavior, clearing IsBusy
        /// first.
        /// </summary>
        public override async Task DoOnBackCommand(object param)
        {
            IsBusy = false;

            await _navigation.PopAsync();
        }

        #endregion

        #region Autres méthodes

        private void SetDynamicLabels()
        {
            Title = IsSanteApp ? Resources["BtnMenuFindDoctor"] : Resources["BtnMenuFindHospital"];
        }

        #endregion
    }
}
