/*
 * Loads the member's postal address and phone numbers into bindable properties, fills a country
 * picker, then validates the user's edits and sends them through the data transfer service.
 * Countries come from the shared Constants.Countries cache, which is fetched from the country
 * repository only while it is null or empty. Busy state is signalled with the "MyAccountIsBusy"
 * message: true at the start and false in each finally block. On success a confirmation popup is
 * shown and a "MyAccount"/"Navigate" message asks for the "member" screen. Failures are stored in
 * Constants.Exception and Constants.Status, shown and logged.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using IxraTia.Sante.Repositories;
using IxraTia.Sante.Views;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class AddressChangeViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only by Init, to reach the country repository when the country cache is empty.
        /// </summary>
        private readonly RepositoryFactory _repositoryFactory;

        private string _address;
        private string _building;
        private string _addressComplement;
        private string _zip;
        private string _city;
        private ObservableCollection<string> _countries;
        private string _selectedCountry;

        private string _phone;
        private string _mobile;

        public AddressChangeViewModel(INavigation navigation) : base(navigation)
        {
            _repositoryFactory = new RepositoryFactory();
            // Init is async void, so the constructor returns before loading ends; the properties
            // are filled later and announced through RaisePropertyChanged.
            Init();
        }

        private async void Init()
        {
            try
            {
                MessagingCenter.Send("MyAccountIsBusy", String.Empty, true);
                // If First is blank the street line is read from Second and Building stays empty;
                // otherwise First becomes Address and Second becomes Building. Example: First "Bat
                // A", Second "12 rue X" gives Address "Bat A" and Building "12 rue X".
                Address = string.IsNullOrWhiteSpace(Member.Person.Address.First) ? Member.Person.Address.Second : Member.Person.Address.First;
                Building = string.IsNullOrWhiteSpace(Member.Person.Address.First) ? string.Empty : Member.Person.Address.Second;
                AddressComplement = Member.Person.Address.Complement;
                Zip = Member.Person.Address.Zip;
                City = Member.Person.Address.City;

                Phone = Member.Person.Address.Phone;
                Mobile = Member.Person.Address.Mobile;

                // With a null cache the `?.` yields null and `?? true` makes the test pass; an
                // empty list passes as well, so the repository is queried in both cases.
                if (!Constants.Countries?.Any() ?? true)
                {
                    var countries = await _repositoryFactory.GetCountryRepository().GetItemsAsync();
                    // A null or empty reply leaves the cache as it was.
                    if (countries?.Any() ?? false)
                        Constants.Countries = new System.Collections.Generic.List<Country>(countries);
                }
                Countries = new ObservableCollection<string>(Constants.Countries.Select(x => x.Name));
                // Both names are upper-cased so the match ignores case; if no country matches,
                // SelectedCountry is null.
                SelectedCountry = Constants.Countries.FirstOrDefault(x => x.Name.ToUpper() == Member.Person.Address.CountryName.ToUpper())?.Name;
            }
            catch (Exception e)
            {
                // The exception and status are stored in shared Constants before the message is
                // shown.
                Constants.Exception = e;
                Constants.Status = new Statut
                {
                    Message = e.Message
                };

                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                // Runs on success and on failure, so the busy signal is always cleared.
                MessagingCenter.Send("MyAccountIsBusy", String.Empty, false);
            }
        }

        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                RaisePropertyChanged(nameof(Address));
            }
        }

        public string Building
        {
            get
            {
                return _building;
            }
            set
            {
                _building = value;
                RaisePropertyChanged(nameof(Building));
            }
        }

        public string AddressComplement
        {
            get
            {
                return _addressComplement;
            }
            set
            {
                _addressComplement = value;
                RaisePropertyChanged(nameof(AddressComplement));
            }
        }


        public string Zip
        {
            get
            {
                return _zip;
            }
            set
            {
                _zip = value;
                RaisePropertyChanged(nameof(Zip));
            }
        }

        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
                RaisePropertyChanged(nameof(City));
            }
        }

        public ObservableCollection<string> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                _countries = value;
                RaisePropertyChanged(nameof(Countries));
            }
        }

        public string SelectedCountry
        {
            get
            {
                return _selectedCountry;
            }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(nameof(SelectedCountry));
            }
        }

        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
                RaisePropertyChanged(nameof(Phone));
            }
        }

        public string Mobile
        {
            get
            {
                return _mobile;
            }
            set
            {
                _mobile = value;
                RaisePropertyChanged(nameof(Mobile));
            }
        }

        /// <summary>
        /// The checks run in this order: connectivity, required fields, zip format, phone formats.
        /// The first one that fails shows its popup and returns, and the finally block still clears
        /// the busy signal.
        /// </summary>
        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                MessagingCenter.Send("MyAccountIsBusy", String.Empty, true);
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }

                // Only Address, Zip and City are required; Building, AddressComplement and both
                // phones may be empty.
                if (string.IsNullOrEmpty(Address) || string.IsNullOrEmpty(Zip) || string.IsNullOrEmpty(City))
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgRequired"]));
                    return;
                }

                if (!StringHelper.IsValidCodePostalFormat(Zip))
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgIncorrectZip"]));
                    return;
                }

                // `&&` binds tighter than `||`, so each number is checked only when it is filled
                // in. Example: Phone "" with an invalid Mobile still fails on Mobile.
                if (!string.IsNullOrEmpty(Phone) && !StringHelper.IsValidTelFormat(Phone) ||
                    !string.IsNullOrEmpty(Mobile) && !StringHelper.IsValidTelFormat(Mobile))
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgIncorrectPhone"]));
                    return;
                }

                // The country code is taken from the cached country whose name is exactly
                // SelectedCountry.
                var result = await _dataTransferHandlerService.SendAddressAsync(Address, Building, AddressComplement, Zip, City, Constants.Countries.First(x => x.Name == SelectedCountry).Code, Phone, Mobile);
                // An expired session ends the command with no popup at all.
                if (Constants.IsExpiredSession)
                {
                    return;
                }

                // A null or false result shows the service-down message; if that call returns true
                // the command stops, otherwise the flow goes on to the success popup.
                if (result == null || !(bool)result)
                {
                    if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                        return;
                }

                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgSuccefullyChangeAddress"], Resources["TitlePopupInfo"]));

                MessagingCenter.Send("MyAccount", "Navigate", "member");
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut
                {
                    Message = e.Message
                };

                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send("MyAccountIsBusy", String.Empty, false);
            }
        }
    }
}
