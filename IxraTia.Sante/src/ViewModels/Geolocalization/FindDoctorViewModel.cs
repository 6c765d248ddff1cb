/*
 * Drives a map screen that finds health partners around the device's GPS fix or around an address
 * the user types. Init checks internet access and location permission, then reads a position.
 * Choosing a specialty sets a shared practitioner code and label, then runs GetPartners for the
 * chosen address or the reverse-geocoded GPS fix. GetPartners calls the data service, reads the
 * partner lists it finds in Constants afterwards, and splits them into in-network and
 * out-of-network groups. The visible group goes to Partners and Constants.Pins, and the map view
 * is told to redraw through MessagingCenter. Most commands drop a call made while IsBusy is set,
 * and each resets the flag in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Extensions;
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Wrappers;
using Plugin.Geolocator;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using IxraTia.Sante.Views;
using Constants = IxraTia.Sante.Commons.Constants;
using IxraTia.Sante.Views.Popups;
using Settings = IxraTia.Sante.Commons.Settings;
using Rg.Plugins.Popup.Services;
using Position = Xamarin.Forms.Maps.Position;


namespace IxraTia.Sante.ViewModels.Geolocalization
{
    public class FindDoctorViewModel : BaseViewModel
    {
        /// <summary>
        /// A public field with no change notification, so bindings never see it. Every MoveToRegion
        /// call below uses it without a null check, so the view must assign it before those
        /// commands run.
        /// </summary>
        public Xamarin.Forms.Maps.Map Map;

        /// <summary>
        /// Set by Init and DoOnRelocalizeCommand before a position is requested. Their finally
        /// blocks read it so that a missing position is reported only when location services were
        /// on; when they were off, the disabled-location popup has already been shown.
        /// </summary>
        private bool _gpsAvailable;
        /// <summary>
        /// Localized label of the last chosen specialty, and null until one is chosen. GetPartners
        /// puts it before each network name for in-network partners and uses it alone, or an empty
        /// string, for out-of-network ones.
        /// </summary>
        private string _speciality;
        /// <summary>
        /// The last GPS fix, or null when none was obtained. It is reverse-geocoded when a
        /// specialty is chosen with no typed address.
        /// </summary>
        private Plugin.Geolocator.Abstractions.Position _position;
        /// <summary>
        /// Both partner groups from the last GetPartners call. DoOnShowPartnerCommand filters this
        /// list, so it must already have been filled when that command runs.
        /// </summary>
        private List<GeolocalizationWrapper> _allPartners;
        #region -- Public properties --

        private bool _isExpatAvailable;
        public bool IsExpatAvailable
        {
            get => _isExpatAvailable;
            set
            {
                _isExpatAvailable = value;
                RaisePropertyChanged(nameof(IsExpatAvailable));
            }
        }

        private bool _isSpecialitiesVisible;
        public bool IsSpecialitiesVisible
        {
            get => _isSpecialitiesVisible;
            set
            {
                _isSpecialitiesVisible = value;
                RaisePropertyChanged(nameof(IsSpecialitiesVisible));

                // Showing the specialty list hides the filter bar. Hiding the list leaves the
                // filter bar as it is.
                if (_isSpecialitiesVisible)
                    IsFilterVisible = false;
            }
        }

        private bool _isFilterVisible;
        public bool IsFilterVisible
        {
            get => _isFilterVisible;
            set
            {
                _isFilterVisible = value;
                RaisePropertyChanged(nameof(IsFilterVisible));
            }
        }

        private Xamarin.Forms.Maps.Position _currentPosition;
        public Xamarin.Forms.Maps.Position CurrentPosition
        {
            get => _currentPosition;
            set
            {
                _currentPosition = value;
                RaisePropertyChanged(nameof(CurrentPosition));
            }
        }

        private string _listCardButtonName;

        public string ListCardButtonName
        {
            get => _listCardButtonName;
            set
            {
                _listCardButtonName = value;
                RaisePropertyChanged(nameof(ListCardButtonName));
            }
        }

        private ImageSource _optionOutNetworkButtonImage;
        public ImageSource OptionOutNetworkButtonImage
        {
            get => _optionOutNetworkButtonImage;
            set
            {
                _optionOutNetworkButtonImage = value;
                RaisePropertyChanged(nameof(OptionOutNetworkButtonImage));
            }
        }

        private bool _isOptionOutNetWorkVisible;

        public bool IsOptionOutNetWorkVisible
        {
            get => _isOptionOutNetWorkVisible;
            set
            {
                _isOptionOutNetWorkVisible = value;
                RaisePropertyChanged(nameof(IsOptionOutNetWorkVisible));
                // The address suggestion list and the out-of-network option are never shown
                // together, because each set of this flag puts the opposite value into
                // IsAutoCompleteVisible.
                IsAutoCompleteVisible = !_isOptionOutNetWorkVisible; //AutoComplete
            }
        }

        private bool _isWithOutNetwork;

        public bool IsWithOutNetwork
        {
            get => _isWithOutNetwork;
            set
            {
                _isWithOutNetwork = value;
                RaisePropertyChanged(nameof(IsWithOutNetwork));
                // The checkbox image follows the flag on every set, including a set to the same
                // value.
                OutNetworkCheckBoxImage = _isWithOutNetwork ? ImageSource.FromFile("checkOk.png") : ImageSource.FromFile("checkKo.png");
            }
        }

        private bool _isAutoCompleteVisible;
        public bool IsAutoCompleteVisible
        {
            get => _isAutoCompleteVisible;
            set
            {
                _isAutoCompleteVisible = value;
                RaisePropertyChanged(nameof(IsAutoCompleteVisible));
            }
        }

        private ImageSource _outNetworkCheckBoxImage;
        public ImageSource OutNetworkCheckBoxImage
        {
            get => _outNetworkCheckBoxImage;
            set
            {
                _outNetworkCheckBoxImage = value;
                RaisePropertyChanged(nameof(OutNetworkCheckBoxImage));
            }
        }

        private string _address;
        public string Address
        {
            get => _address;
            set
            {
                _address = value;
                RaisePropertyChanged(nameof(Address));

                // Each text change clears the suggestions, collapses their height and hides the
                // out-of-network option. A lookup starts only once the text has at least two
                // characters: "P" only clears, "Pa" geocodes. While a lookup is running, the
                // command's IsBusy guard drops new keystrokes, so the suggestions match the text
                // that started the lookup.
                Addresses = new ObservableCollection<AddressWrapper>();
                AddressHeight = 0;
                IsOptionOutNetWorkVisible = false;

                if (!string.IsNullOrEmpty(_address) && _address.Length >= 2)
                    OnAddressChangeCommand.Execute(null);
            }
        }

        private ObservableCollection<AddressWrapper> _addresses;
        public ObservableCollection<AddressWrapper> Addresses
        {
            get => _addresses;
            set
            {
                _addresses = value;
                RaisePropertyChanged(nameof(Addresses));
            }
        }

        private AddressWrapper _selectedAddress;
        public AddressWrapper SelectedAddress
        {
            get => _selectedAddress;
            set
            {
                _selectedAddress = value;
                RaisePropertyChanged(nameof(SelectedAddress));

                // A non-null selection from the suggestion list runs the selection command.
                // Clearing the selection to null does nothing more.
                if (_selectedAddress != null)
                    OnSelectedAddressCommand.Execute(_selectedAddress);
            }
        }

        private int _addressHeight;
        public int AddressHeight
        {
            get => _addressHeight;
            set
            {
                _addressHeight = value;
                RaisePropertyChanged(nameof(AddressHeight));
            }
        }

        //HealthPartner => list
        private ObservableCollection<GeolocalizationWrapper> _partners;
        public ObservableCollection<GeolocalizationWrapper> Partners
        {
            get => _partners;
            set
            {
                _partners = value;
                RaisePropertyChanged(nameof(Partners));
            }
        }

        private bool _isListVisible;
        public bool IsListVisible
        {
            get => _isListVisible;
            set
            {
                _isListVisible = value;
                RaisePropertyChanged(nameof(IsListVisible));

                // The button shows the view it would switch to: while the list is shown it reads
                // the map label, otherwise the list label.
                ListCardButtonName = _isListVisible ? Resources["LblMap"] : Resources["LblList"];
            }
        }

        private bool _isDirectionVisible;

        public bool IsDirectionVisible
        {
            get => _isDirectionVisible;
            set
            {
                _isDirectionVisible = value;
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        _isDirectionVisible = value;
                        break;
                }
                RaisePropertyChanged(nameof(IsDirectionVisible));
            }
        }
        #endregion

        #region -- Public commands --

        private ICommand _onSelectedSpecialtiesCommand;
        /// <summary>
        /// Each command is created on first read and then cached, so bindings and direct Execute
        /// calls share one instance. The handler is an async lambda, so Execute returns at the
        /// handler's first await, not when the work is finished.
        /// </summary>
        public ICommand OnSelectedSpecialtiesCommand => _onSelectedSpecialtiesCommand ?? (_onSelectedSpecialtiesCommand = new Command(async x => { await DoOnSelectedSpecialtiesCommand(x); }));
        private async Task DoOnSelectedSpecialtiesCommand(object param)
        {
            // A call made while any command or Init holds IsBusy is dropped, not queued.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                IsSpecialitiesVisible = false;
                // The filter bar comes back only when IsSanteApp is true.
                IsFilterVisible = IsSanteApp;

                // Maps the view's parameter to a code in the shared Constants.PraticianCode and a
                // localized label, so "dentist" stores "DENT" and the LblDentist text. An unknown
                // or null parameter leaves both unchanged, and partners are still fetched again.
                switch (param as string)
                {
                    case "optician":
                        Constants.PraticianCode = "OPTI";
                        _speciality = Resources["LblOptician"];
                        break;

                    case "refractive":
                        Constants.PraticianCode = "CHRF";
                        _speciality = Resources["LblRefractiveSurgery"];
                        break;

                    case "dentist":
                        Constants.PraticianCode = "DENT";
                        _speciality = Resources["LblDentist"];
                        break;

                    case "implantology":
                        Constants.PraticianCode = "IMPL";
                        _speciality = Resources["LblDentalImplantology"];
                        break;

                    case "pharmacy":
                        Constants.PraticianCode = "PHAR";
                        _speciality = Resources["LblPharmacy"];
                        break;

                    case "hospitalisation":
                        Constants.PraticianCode = "HOSP";
                        _speciality = Resources["LblHospitalization"];
                        break;

                    case "hearing":
                        Constants.PraticianCode = "AUDI";
                        _speciality = Resources["LblHearingAid"];
                        break;

                    case "auxiliaries":
                        Constants.PraticianCode = "AUXI";
                        _speciality = Resources["LblAuxiliaries"];
                        break;

                    case "laboratory":
                        Constants.PraticianCode = "LABO";
                        _speciality = Resources["LblLaboratory"];
                        break;

                    case "radiology":
                        Constants.PraticianCode = "RADL";
                        _speciality = Resources["Lblradiology"];
                        break;

                    case "nurses":
                        Constants.PraticianCode = "INFI";
                        _speciality = Resources["LblNurses"];
                        break;

                    case "kine":
                        Constants.PraticianCode = "KINE";
                        _speciality = Resources["LblPhysiotherapist"];
                        break;

                    case "psy":
                        Constants.PraticianCode = "PSYC";
                        _speciality = Resources["LblPsy"];
                        break;
                }

                // Picks where to search. A chosen address comes first. Otherwise the GPS fix is
                // reverse-geocoded and the first address is used. With neither, nothing is fetched
                // and the old results stay on screen.
                if (_selectedAddress != null)
                {
                    await GetPartners(_selectedAddress.Address);
                }
                else if (_position != null)
                {
                    // IsBusy is still set here, so GetPartners runs inside this command's busy
                    // period.
                    var addresses = await CrossGeolocator.Current.GetAddressesForPositionAsync(_position);
                    if (addresses?.Any() == true)
                        await GetPartners(addresses.First());
                }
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

        private ICommand _onFilterCommand;
        public ICommand OnFilterCommand => _onFilterCommand ?? (_onFilterCommand = new Command(async x => { await DoOnFilterCommand(x); }));
        private async Task DoOnFilterCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                // Reopening the specialty list also hides the filter bar through its setter, and
                // the screen switches back to the map.
                IsSpecialitiesVisible = true;
                IsListVisible = false;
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

        private ICommand _onRelocalizeCommand;
        public ICommand OnRelocalizeCommand => _onRelocalizeCommand ?? (_onRelocalizeCommand = new Command(async x => { await DoOnRelocalizeCommand(x); }));
        private async Task DoOnRelocalizeCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                IsListVisible = false;

                // When the plugin reports geolocation unavailable or turned off, a popup is shown
                // and _position keeps its earlier value.
                if (CrossGeolocator.Current.IsGeolocationAvailable && CrossGeolocator.Current.IsGeolocationEnabled) //Check GPS
                {
                    _gpsAvailable = true;
                    // The location request waits for up to 30 seconds. A timeout or failure lands
                    // in the catch block with no position, and the finally block then reports that
                    // no position was found.
                    _position = null;
                    _position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(30));
                }
                else
                {
                    _gpsAvailable = false;
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalizationDisabled"], Resources["TitlePopupInfo"]));
                }
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                _loggerService.Error(null, e, "DoOnRelocalizeCommand");
            }
            finally
            {
                // Runs after a success and after the catch alike. A fresh fix recenters the map on
                // a one-mile radius. Writing the field instead of the property clears the chosen
                // address without running the selection command, so the next specialty choice
                // searches around the GPS fix.
                if (_gpsAvailable)
                {
                    if (_position != null)
                    {
                        _selectedAddress = null;
                        Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(_position.Latitude, _position.Longitude), Distance.FromMiles(1)));
                    }
                    else
                        await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalisation"]));
                }

                IsBusy = false;
            }
        }

        private ICommand _onListCommand;
        public ICommand OnListCommand => _onListCommand ?? (_onListCommand = new Command(async x => { await DoOnListCommand(x); }));
        private async Task DoOnListCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // The list view can be toggled only when there is at least one partner; otherwise
                // a no-practitioner popup is shown.
                if (Partners?.Any() == true)
                    IsListVisible = !IsListVisible;
                else
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgNoPratician"]));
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

        private ICommand _onPartnerCommand;
        public ICommand OnPartnerCommand => _onPartnerCommand ?? (_onPartnerCommand = new Command(async x => { await DoOnPartnerCommand(x); }));
        private async Task DoOnPartnerCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // The out-of-network option toggles only when such partners exist. Through its
                // setter, this also hides or shows the address suggestions.
                if (Constants.OutNetworkPartners?.Any() == true)
                    IsOptionOutNetWorkVisible = !IsOptionOutNetWorkVisible;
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

        private ICommand _onShowPartnerCommand;
        public ICommand OnShowPartnerCommand => _onShowPartnerCommand ?? (_onShowPartnerCommand = new Command(async x => { await DoOnShowPartnerCommand(x); }));
        private async Task DoOnShowPartnerCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // Flips which group is shown. The flag set to true selects entries with IsNetwork
                // false: going from false to true replaces Pins and Partners with the
                // out-of-network entries. Pins is set before the "Refresh" message so the map
                // reads the new list.
                IsWithOutNetwork = !IsWithOutNetwork;
                Constants.Pins = _allPartners.Where(x => x.IsNetwork == !IsWithOutNetwork).ToList();

                MessagingCenter.Send<string>("Pins", "Refresh");
                Partners = new ObservableCollection<GeolocalizationWrapper>(_allPartners.Where(x => x.IsNetwork == !IsWithOutNetwork));

                // Recenters on the first entry with a 1.5-mile radius. An empty group leaves the
                // map where it is.
                if (Partners?.Any() == true)
                    Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Partners.First().Position.Latitude, Partners.First().Position.Longitude), Distance.FromMiles(1.5)));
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

        private ICommand _onAddressChangeCommand;
        public ICommand OnAddressChangeCommand => _onAddressChangeCommand ?? (_onAddressChangeCommand = new Command(async x => { await DoOnAddressChangeCommand(x); }));
        private async Task DoOnAddressChangeCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // Forward-geocodes the typed text into positions, then reverse-geocodes each
                // position into addresses. Only addresses with a Locality are kept. Errors are
                // only logged, so a failed lookup leaves the cleared suggestion list empty and
                // shows no popup.
                var liste = new List<Plugin.Geolocator.Abstractions.Address>();
                var positions = await CrossGeolocator.Current.GetPositionsForAddressAsync(Address);
                if (positions?.Any() == true)
                {
                    foreach (var position in positions)
                    {
                        var addresses = await CrossGeolocator.Current.GetAddressesForPositionAsync(new Plugin.Geolocator.Abstractions.Position(position.Latitude, position.Longitude));
                        if (addresses?.Any() == true)
                            liste.AddRange(addresses.Where(x => x.Locality != null));
                    }
                }

                if (liste?.Any() == true)
                {
                    // Duplicates sharing a FullAddress are collapsed. Each row counts 50 units of
                    // height, capped at 250: 3 suggestions give 150, and 7 give 350, which becomes
                    // 250.
                    Addresses = new ObservableCollection<AddressWrapper>(liste.Select(x => new AddressWrapper(x)).DistinctBy(x => x.FullAddress));
                    AddressHeight = Addresses.Count() * 50;
                    if (AddressHeight > 250)
                        AddressHeight = 250;
                }
            }
            catch (Exception e)
            {
                _loggerService.Error(null, e, "DoOnAddressChangeCommand");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private ICommand _onSelectedAddressCommand;
        public ICommand OnSelectedAddressCommand => _onSelectedAddressCommand ?? (_onSelectedAddressCommand = new Command(async x => { await DoOnSelectedAddressCommand(x); }));
        private async Task DoOnSelectedAddressCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                IsListVisible = false;
                
                // Writing the field instead of the SelectedAddress property keeps the setter from
                // running this command again. A non-AddressWrapper parameter leaves null here, and
                // the next line then throws into the catch.
                _selectedAddress = param as AddressWrapper;
                Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(_selectedAddress.Address.Latitude, _selectedAddress.Address.Longitude), Distance.FromMiles(1)));

                // Closes the suggestion list before fetching partners for the chosen address.
                Addresses = new ObservableCollection<AddressWrapper>();
                AddressHeight = 0;

                await GetPartners(_selectedAddress.Address);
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

        private ICommand _onMapRelocalizeCommand;
        public ICommand OnMapRelocalizeCommand => _onMapRelocalizeCommand ?? (_onMapRelocalizeCommand = new Command(async x => { await DoOnMapRelocalizeCommand(x); }));
        private async Task DoOnMapRelocalizeCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                var partner = param as GeolocalizationWrapper;

                IsListVisible = false;
                // Zooms close to the partner, with a 0.1-mile radius, and then asks the map view
                // to open that partner's info window.
                Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(partner.Position.Latitude, partner.Position.Longitude), Distance.FromMiles(0.1)));
                MessagingCenter.Send<string, GeolocalizationWrapper>("InfoWindow", "Open", partner);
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

        private ICommand _onMoreDetailsCommand;
        public ICommand OnMoreDetailsCommand => _onMoreDetailsCommand ?? (_onMoreDetailsCommand = new Command(async x => { await DoOnMoreDetailsCommand(x); }));
        private async Task DoOnMoreDetailsCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                // The details page reads the partner from the shared Constants.Partner, so it is
                // stored before navigating.
                Constants.Partner = param as GeolocalizationWrapper;
                
                OnNavigateCommand.Execute("partnerDetails");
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

        private ICommand _onDriveCommand;
        public ICommand OnDriveCommand => _onDriveCommand ?? (_onDriveCommand = new Command(async x => { await DoOnDriveCommand(x); }));
        private async Task DoOnDriveCommand(object param)
        {
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                // Raises "Navigate"/"To" with no partner attached.
                MessagingCenter.Send<string, GeolocalizationWrapper>("Navigate", "To", null);
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                _loggerService.Error(null, e, "DoOnDriveCommand");
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion

        #region -- Constructor --
        /// <summary>
        /// Init is async void and is not awaited, so this constructor returns once Init reaches its
        /// first await, and the subscriptions below are registered while Init is still running.
        /// </summary>
        public FindDoctorViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) => {
                SetDynamicLabels();
            });

            // The subscriber here is the string literal itself, which is the same interned object
            // for every instance. Removing it first replaces the handler of any earlier instance
            // instead of adding a second one. "ShowOnMap" and "ShowDetails" both listen for
            // "Partner", and the sender check decides which one acts.
            MessagingCenter.Unsubscribe<string>("ShowOnMap", "Partner");
            MessagingCenter.Subscribe<string>("ShowOnMap", "Partner", (sender) => {
                if (sender == "ShowOnMap")
                    OnMapRelocalizeCommand.Execute(Constants.Partner);
            });

            MessagingCenter.Unsubscribe<string>("ShowDetails", "Partner");
            MessagingCenter.Subscribe<string>("ShowDetails", "Partner", (sender) => {
                if (sender == "ShowDetails")
                    OnMoreDetailsCommand.Execute(Constants.Partner);
            });

            MessagingCenter.Unsubscribe<string, bool>("OnAnnotation", "Selected");
            // Shows or hides the directions control when the map view reports that a pin was
            // selected or deselected.
            MessagingCenter.Subscribe<string, bool>("OnAnnotation", "Selected", (sender, isSelected) => {
                if (sender == "OnAnnotation")
                    IsDirectionVisible = isSelected;
            });
        }

        /// <summary>
        /// Runs once per instance and catches its own exceptions, logging them and storing them in
        /// Constants.Exception. The early returns below still pass through the finally block.
        /// Because _gpsAvailable is still false there, that block only sets the expat flags and
        /// shows no position popup.
        /// </summary>
        private async void Init()
        {
            try
            {
                IsBusy = true;

                SetDynamicLabels();

                await Task.Delay(TimeSpan.FromSeconds(0.5));

                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }
                
                //Check GPS
                if (Device.RuntimePlatform == Device.iOS && DeviceInfo.Version.Major >= 14)
                {
                    var waiting = true;

                    while (waiting)
                    {
                        var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                        switch (status)
                        {
                            case PermissionStatus.Granted:
                                waiting = false; //we can exit our while loop
                                break;

                            case PermissionStatus.Denied:
                                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalizationDisabled"], Resources["TitlePopupInfo"]));
                                return;

                            default:
                                // Not asked yet, or restricted: asked once, and any answer but
                                // granted ends as a refusal.
                                if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
                                {
                                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalizationDisabled"], Resources["TitlePopupInfo"]));
                                    return;
                                }
                                await Task.Delay(1000);
                                break;
                        }
                    }
                }
                else if (await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
                {
                    if (await Permissions.RequestAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted)
                    {
                        await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalizationDisabled"], Resources["TitlePopupInfo"]));
                        return;
                    }
                }

                // Sets the initial screen state. The specialty list opens only when IsSanteApp is
                // true. Setting IsWithOutNetwork to false also sets the unchecked box image.
                if (IsSanteApp)
                    IsSpecialitiesVisible = true;
                IsFilterVisible = false;
                OptionOutNetworkButtonImage = ImageSource.FromFile("pointsDesactive.png");
                IsWithOutNetwork = false;
                AddressHeight = 0;

                // A failed or timed-out request goes to the catch block with _position still null,
                // and the finally block then shows the no-position popup.
                if (CrossGeolocator.Current.IsGeolocationAvailable && CrossGeolocator.Current.IsGeolocationEnabled) //Check GPS
                {
                    _gpsAvailable = true;
                    _position = await CrossGeolocator.Current.GetPositionAsync(TimeSpan.FromSeconds(30));
                }
                else
                {
                    _gpsAvailable = false;
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalizationDisabled"], Resources["TitlePopupInfo"]));
                }
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                _loggerService.Error(null, e, "Init");
            }
            finally
            {
                IsBusy = false;

                // In the expat variant the specialty list and filter stay hidden, and hospitals
                // around the GPS fix are searched at once. Otherwise the fix is only stored, here
                // and in the shared Constants.CurrentPosition, and the search waits for the user
                // to choose a specialty.
                if (IsExpatApp)
                {
                    IsExpatAvailable = true;
                    IsSpecialitiesVisible = IsFilterVisible = false;
                    if (_gpsAvailable)
                    {
                        if (_position != null)
                        {
                            CurrentPosition = new Position(_position.Latitude, _position.Longitude);
                            Constants.CurrentPosition = CurrentPosition;
                            // IsBusy was cleared just above. Without that, this command's guard
                            // would drop the call.
                            OnSelectedSpecialtiesCommand.Execute("hospitalisation");
                        }
                        else
                            await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalisation"]));
                    }
                }
                else
                {
                    IsExpatAvailable = false;
                    if (_gpsAvailable)
                    {
                        if (_position != null)
                        {
                            CurrentPosition = new Position(_position.Latitude, _position.Longitude);
                            Constants.CurrentPosition = CurrentPosition;

                            if (IsExpatApp)
                            {
                                IsSpecialitiesVisible = IsFilterVisible = false;
                                OnSelectedSpecialtiesCommand.Execute("hospitalisation");
                            }
                        }
                        else
                            await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgLocalisation"]));
                    }
                }
            }
        }
        #endregion

        #region -- Private helpers --
        /// <summary>
        /// Runs again on each language change. It always resets the button to the list wording,
        /// whichever view is currently shown.
        /// </summary>
        private void SetDynamicLabels()
        {
            Title = IsSanteApp ? Resources["BtnMenuFindDoctor"] : Resources["BtnMenuFindHospital"];
            ListCardButtonName = Resources["LblList"];
        }

        /// <summary>
        /// Clears both groups, the pins and the list before the request, so an expired session, a
        /// failed call or an empty result leaves nothing on the map from the previous search.
        /// </summary>
        private async Task GetPartners(Plugin.Geolocator.Abstractions.Address address)
        {
            OptionOutNetworkButtonImage = ImageSource.FromFile("pointsDesactive.png");
            _allPartners = new List<GeolocalizationWrapper>();
            Constants.Pins = new List<GeolocalizationWrapper>();
            Partners = new ObservableCollection<GeolocalizationWrapper>();

            // Coordinates are formatted with the current culture, then commas become dots, so
            // 48,8566 under a comma-decimal culture is sent as "48.8566".
            var result = await _dataTransferHandlerService.GetGeolocalizationAsync(address.Latitude.ToString().Replace(",", "."), address.Longitude.ToString().Replace(",", "."), address.PostalCode);
            if (Constants.IsExpiredSession)
                return;
            
            // With no result, the shared error helper decides: a true return ends the search here.
            if (result == null)
                if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                    return;
            
            // A false result means no practitioners were found. The popup is shown and the lists
            // stay empty.
            if (!result.Value)
            {
                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgNoPratician"]));
                return;
            }
            
            // Only partners with a Localisation and non-empty latitude and longitude are kept.
            // These are parsed with the invariant culture, so "48.85" parses, and text that is not
            // a number throws into the calling command's catch. In-network entries are described
            // as the specialty followed by the network name, for example "Dentist X". The details
            // flag is true only for "1".
            if (Constants.NetworkPartners?.Any(x => x.Localisation != null && !string.IsNullOrEmpty(x.Localisation.Latitude) && !string.IsNullOrEmpty(x.Localisation.Longitude)) == true)
                _allPartners.AddRange(Constants.NetworkPartners.Where(x => x.Localisation != null && !string.IsNullOrEmpty(x.Localisation.Latitude) && !string.IsNullOrEmpty(x.Localisation.Longitude))
                    .Select(x => new GeolocalizationWrapper(x, double.Parse(x.Localisation.Latitude, System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(x.Localisation.Longitude, System.Globalization.CultureInfo.InvariantCulture), x.FullName, _speciality + " " + x.NetworkName, x.Localisation.FullAddress, true, x.Details == "1")));

            // Out-of-network entries carry only the specialty label, and their presence switches
            // the option button to its active image.
            if (Constants.OutNetworkPartners?.Any(x => x.Localisation != null && !string.IsNullOrEmpty(x.Localisation.Latitude) && !string.IsNullOrEmpty(x.Localisation.Longitude)) == true)
            {
                _allPartners.AddRange(Constants.OutNetworkPartners.Where(x => x.Localisation != null && !string.IsNullOrEmpty(x.Localisation.Latitude) && !string.IsNullOrEmpty(x.Localisation.Longitude))
                    .Select(x => new GeolocalizationWrapper(x, double.Parse(x.Localisation.Latitude, System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(x.Localisation.Longitude, System.Globalization.CultureInfo.InvariantCulture), x.FullName, _speciality ?? "", x.Localisation.FullAddress, false, x.Details == "1")));
                OptionOutNetworkButtonImage = ImageSource.FromFile("points.png");
            }

            // Display Pins & Partners
            if (IsWithOutNetwork && _allPartners.Any(x => x.IsNetwork == false))
            {
                Constants.Pins = _allPartners.Where(x => x.IsNetwork == false).ToList();

                Partners = new ObservableCollection<GeolocalizationWrapper>(_allPartners.Where(x => x.IsNetwork == false));
                Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Partners.First().Position.Latitude, Partners.First().Position.Longitude), Distance.FromMiles(1.5)));
            }
            else
            {
                if (IsWithOutNetwork)
                    IsWithOutNetwork = false;
                if (_allPartners.Any(x => x.IsNetwork == true))
                {
                    Constants.Pins = _allPartners.Where(x => x.IsNetwork == true).ToList();

                    Partners = new ObservableCollection<GeolocalizationWrapper>(_allPartners.Where(x => x.IsNetwork == true));
                    Map.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(Partners.First().Position.Latitude, Partners.First().Position.Longitude), Distance.FromMiles(1.5)));
                }
            }
            // Sent on every path that reaches this point, after Pins has its final value for this
            // search.
            MessagingCenter.Send<string>("Pins", "Refresh");

            // When external networks exist, a page is pushed first. IsBusy is then cleared early
            // so the calling command's guard does not drop the Execute below. The toggle is set to
            // false so that the command flips it to true and shows the out-of-network entries.
            if (Constants.ExternalNetworks?.Any() == true)
            {
                await _navigation.PushAsync(new PopupGeolocalizationView(_navigation));
                IsBusy = false;
                IsWithOutNetwork = false;
                OnShowPartnerCommand.Execute(null);
            }
        }
        #endregion
    }
}
