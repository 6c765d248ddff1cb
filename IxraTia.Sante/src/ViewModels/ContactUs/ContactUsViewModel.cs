/*
 * Three view models for the contact section, each taking its title from Resources and re-reading
 * it when a "ChangeLanguage" message arrives. AcceoViewModel only exposes a URL kept in
 * preferences. ContactUsViewModel shows the shared Constants.Contact, fetching it through the data
 * transfer service only while it is null, and dials its phone on command. MsxMailboxViewModel
 * holds a fixed page URL and asks for storage (older Android only) and camera/gallery permissions
 * on creation.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Views;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;

namespace IxraTia.Sante.ViewModels.ContactUs
{
    /// <summary>
    /// Exposes the address stored under the "acceo" preference; when the preference is unset, Url
    /// is an empty string.
    /// </summary>
    public class AcceoViewModel : BaseViewModel
    {
        #region Fields
        private string _url;
        #endregion

        #region Constructor
        public AcceoViewModel(INavigation navigation) : base(navigation)
        {
            Title = Resources["BackToApp"];
            Url = Preferences.Get("acceo", string.Empty);
            // Unsubscribing first keeps this instance from holding two handlers for the message;
            // the handler re-reads the title so it follows the new language.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = Resources["BackToApp"];
            });
        }
        #endregion

        #region Properties
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged(nameof(Url));
            }
        }
        #endregion
    }
}
namespace IxraTia.Sante.ViewModels.ContactUs
{
    public class ContactUsViewModel : BaseViewModel
    {
        #region Fields
        private string _contactName;
        private string _contactAddress;
        private string _phoneNumber;
        private string _faxNumber;
        private bool _isContactVisible;
        private bool _isBtnCallVisible;
        private bool _isAcceoMessageVisible;
        private ICommand _onCallCommand;
        #endregion

        #region Constructor
        public ContactUsViewModel(INavigation navigation) : base(navigation)
        {
            // Init is async void and is not awaited, so the constructor returns before loading
            // ends and the bound properties fill in later through their change notifications.
            Init();
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                // IsBusy stays set through every early return because the finally block clears it,
                // and DoOnCallCommand ignores taps while it is set.
                IsBusy = true;
                SetDynamicLabels();
                IsBtnCallVisible = false;
                
                // Without internet the popup is shown and loading stops, leaving IsContactVisible
                // and IsAcceoMessageVisible at false.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }

                // Constants.Contact is shared, so the service is called only while it is still
                // null; the contact is then read from there, with the return value serving only as
                // a success flag.
                if (Constants.Contact == null)
                {
                    bool? result = await _dataTransferHandlerService.GetContactUsInfosAsync();
                    if (Constants.IsExpiredSession)
                        return;
                    // A null or false result shows the service-down message; loading stops only if
                    // that call returns true, otherwise it continues to the null check below.
                    if (result == null || !result.Value)
                        if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                            return;
                }

                if (Constants.Contact == null)
                {
                    IsContactVisible = false;
                }
                else
                {
                    IsContactVisible = true;
                    ContactName = Constants.Contact.Recipient;
                    ContactAddress = Constants.Contact.FullAddress;
                    PhoneNumber = Constants.Contact.FormattedPhone;
                    // The call button appears only when the formatted phone holds non-whitespace
                    // text.
                    IsBtnCallVisible = !string.IsNullOrWhiteSpace(Constants.Contact.FormattedPhone);
                }

                // Visible for any stored language other than "FRA", including when no language was
                // saved and the empty default is returned.
                IsAcceoMessageVisible = Preferences.Get("language", string.Empty) != "FRA";
            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Properties
        public string ContactName
        {
            get => _contactName;
            set
            {
                _contactName = value;
                RaisePropertyChanged(nameof(ContactName));
            }
        }

        public string ContactAddress
        {
            get => _contactAddress;
            set
            {
                _contactAddress = value;
                RaisePropertyChanged(nameof(ContactAddress));
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                RaisePropertyChanged(nameof(PhoneNumber));
            }
        }

        public string FaxNumber
        {
            get => _faxNumber;
            set
            {
                _faxNumber = value;
                RaisePropertyChanged(nameof(FaxNumber));
            }
        }

        public bool IsContactVisible
        {
            get => _isContactVisible;
            set
            {
                _isContactVisible = value;
                RaisePropertyChanged(nameof(IsContactVisible));
            }
        }

        public bool IsBtnCallVisible
        {
            get => _isBtnCallVisible;
            set
            {
                _isBtnCallVisible = value;
                RaisePropertyChanged(nameof(IsBtnCallVisible));
            }
        }

        public bool IsAcceoMessageVisible
        {
            get => _isAcceoMessageVisible;
            set
            {
                _isAcceoMessageVisible = value;
                RaisePropertyChanged(nameof(IsAcceoMessageVisible));
            }
        }

        /// <summary>
        /// Created on first access and cached in _onCallCommand, so every later read returns the
        /// same command.
        /// </summary>
        public ICommand OnCallCommand => _onCallCommand ?? (_onCallCommand = new Command(async (x) => await DoOnCallCommand(x)));
        #endregion

        #region Commands
        private async Task DoOnCallCommand(object param)
        {
            try
            {
                // Returns at once while Init or an earlier call is still running, since both set
                // IsBusy.
                if (IsBusy)
                    return;
                IsBusy = true;
                PhoneDialer.Open(PhoneNumber);
            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Methods
        private void SetDynamicLabels()
        {
            Title = Resources["BtnMenuContact"];
            // For the expat app every "local " is removed, so a text containing "your local
            // office" becomes "your office"; otherwise the text is used unchanged.
            Message = IsExpatApp ? Resources["LblContactTaxFree"].Replace("local ", "") : Resources["LblContactTaxFree"];
        }
        #endregion
    }
}
namespace IxraTia.Sante.ViewModels.ContactUs
{
    /// <summary>
    /// Backs the secure mailbox page, which opens only after storage, camera and gallery
    /// permissions are granted.
    /// </summary>
    public class MsxMailboxViewModel : BaseViewModel
    {
        #region Fields
        private string _url;
        #endregion

        #region Constructor
        public MsxMailboxViewModel(INavigation navigation) : base(navigation)
        {
            // Set before Init, so the URL is in place whatever the permission requests return.
            Url = "https://msx.example/assets/extranet/prod/eim-embark.html";
            Init();
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        #endregion

        #region Methods
        private async void Init()
        {
            try
            {
                IsBusy = true;
                SetDynamicLabels();
                
                // Storage permission is asked only on Android below 13: on Android 12 the request
                // runs, while on Android 13 or any other platform the flag stays false and the
                // step is skipped.
                bool isStorageRefused = DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version < new Version(13, 0);
                if (isStorageRefused)
                    isStorageRefused = !await AskPermissionsForStorage();

                if (isStorageRefused)
                {
                    // The "#" in the message becomes "Santé" when IsSanteApp is true and "Expat"
                    // otherwise.
                    await ShowExceptionOrErrorMessage(Resources["MsgStoragePermission"].Replace("#", IsSanteApp ? "Santé" : "Expat"));
                    return;
                }               

                // Camera and gallery permissions are asked on every platform once the storage step
                // passes, and a refusal shows the same message.
                if(!await AskPermissionsForCameraAndGallery())
                {
                    await ShowExceptionOrErrorMessage(Resources["MsgStoragePermission"].Replace("#", IsSanteApp ? "Santé" : "Expat"));
                    return;
                }

            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region Properties
        public string Url
        {
            get => _url;
            set
            {
                _url = value;
                RaisePropertyChanged(nameof(Url));
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Back clears IsBusy and then always goes to the "dashboard" route through
        /// OnNavigateCommand.
        /// </summary>
        public override async Task DoOnBackCommand(object param)
        {
            IsBusy = false;
            OnNavigateCommand.Execute("dashboard");
        }
        #endregion

        #region Methods
        private void SetDynamicLabels()
        {
            Title = Resources["BackToApp"];
        }
        #endregion
    }
}
