/*
 * Shows one emergency entry and its details, with the page title taken from the current language.
 * The title is set at construction and again on every "ChangeLanguage" message. Selecting a detail
 * marked IsLinkable runs a command that pushes the useful links and numbers page. An IsBusy guard
 * in that command stops the page from being pushed more than once at a time.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class EmergencyDetailViewModel : BaseViewModel
    {
        private EmergencyWrapper _emergency;
        private ICommand _onSelectedItemCommand;
        private EmergencyDetailWrapper _selectedDetail;

        /// <summary>
        /// SetDynamicLabels runs before Emergency is assigned, so the title is ready before the
        /// entry is bound.
        /// </summary>
        public EmergencyDetailViewModel(INavigation navigation, EmergencyWrapper emergency) : base(navigation)
        {
            SetDynamicLabels();
            Emergency = emergency;

            //Subscribe the message for the language change event
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }
        public EmergencyWrapper Emergency
        {
            get { return _emergency; }
            set
            {
                _emergency = value;
                RaisePropertyChanged(nameof(Emergency));
            }
        }

        public EmergencyDetailWrapper SelectedDetail
        {
            get { return _selectedDetail; }
            set
            {
                _selectedDetail = value;
                RaisePropertyChanged(nameof(SelectedDetail));

                // Selection alone triggers navigation: a null selection or a detail that is not
                // linkable only raises the change.
                if (_selectedDetail != null && _selectedDetail.IsLinkable)
                    OnSelectedItemCommand.Execute(_selectedDetail);
            }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public ICommand OnSelectedItemCommand => _onSelectedItemCommand ??
            (_onSelectedItemCommand = new Command(async x => await DoOnSelectedItemCommand(x)));

        private async Task DoOnSelectedItemCommand(object param)
        {
            // A second run while a push is still in progress returns at once.
            if (IsBusy) { return; }

            try
            {
                IsBusy = true;
                await _navigation.PushAsync(new UsefulLinksAndNumbersView(true));
            }
            catch (Exception exception)
            {
                await SetExceptionAndShowMessage(exception);
                return;
            }
            finally
            {
                // Runs on success and on failure, so a failed push does not leave the page stuck
                // as busy.
                IsBusy = false;
            }
        }
        private void SetDynamicLabels()
        {
            //Set the Title
            Title = Resources["BtnMenuEmergency"];
        }
    }
}
