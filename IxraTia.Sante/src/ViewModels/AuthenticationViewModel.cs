/*
 * Runs the sign-in screen. On construction it stops on rooted devices, otherwise creates a stored
 * encryption key if none exists and decides whether the card-letter shortcut is shown. Validation
 * first tries a biometric unlock of existing tokens and otherwise falls back to interactive
 * sign-in, while the first-connection command logs out and signs up instead. Both paths end in
 * DoAuthentication, which checks connectivity, the version verdict, member data and
 * reimbursements, then swaps in the dashboard and runs the guarantee, card-letter and card-image
 * loaders. Loader progress is shared through static flags on Constants that each loader clears
 * when it finishes.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Extensions;
using IxraTia.Sante.Models;
using IxraTia.Sante.Repositories;
using IxraTia.Sante.Services;
using IxraTia.Sante.Services.Interfaces;
using IxraTia.Sante.Views;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    /// <summary>
    /// View model whose commands are bound by the sign-in page; every command body guards on IsBusy
    /// so a second tap during a run returns at once.
    /// </summary>
    public class AuthenticationViewModel : BaseViewModel
    {
        private readonly ICryptographyService _cryptographyService;
        private readonly IAuthService _authService;
        /// <summary>
        /// Supplies the card repository that LoadCertificates empties and refills.
        /// </summary>
        private readonly RepositoryFactory _repositoryFactory;
        private int _imageHeight;
        private string _version;
        private bool _isCarteTPAvailable;
        /// <summary>
        /// Created lazily by the matching property getter, so bindings always get the same command
        /// instance.
        /// </summary>
        private ICommand _onCarteTPCommand;   
        private ICommand _onFirstConnexionCommand;

        /// <summary>
        /// Resets the global login and loading state before Init runs, so a return to this screen
        /// starts from a signed-out state.
        /// </summary>
        public AuthenticationViewModel(INavigation navigation) : base(navigation)
        {
            Constants.IsUserLogIn = IsUserLogIn = false;
            _repositoryFactory = new RepositoryFactory();

            _cryptographyService = DependencyService.Get<ICryptographyService>();
            _authService = DependencyService.Get<IAuthService>();

            // Cleared here so screens that wait on these flags do not see a load left over from an
            // earlier session.
            Constants.LoadingGaranties = Constants.LoadingCourrierCarteTP = false;
            // Init is async void: the constructor returns before it finishes, and its exceptions
            // are handled inside it rather than by the caller.
            Init();
        }

        /// <summary>
        /// Startup sequence; a rooted device ends it before any popup, key or preference work is
        /// done.
        /// </summary>
        async void Init()
        {
            try
            {
                IsBusy = true;
                // Example: a DeviceWidth of 414 gives 50 and 768 gives 100.
                ImageHeight = Constants.DeviceWidth > 500 ? 100 : 50;
                SetVersion();

                // IsDeviceRooted has already asked for the app to close when it returns true.
                if (await IsDeviceRooted())
                    return;

                await ShowFirstConnectionPopupIfNeeded();
                // The key must exist before any card images are encrypted by LoadCertificates.
                await SetKey();
                SetUserLanguage();
                await SetCarteTPAvailability();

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

        public int ImageHeight
        {
            get { return _imageHeight; }
            set
            {
                _imageHeight = value;
                RaisePropertyChanged(nameof(ImageHeight));
            }
        }

        public string Version
        {
            get { return _version; }
            set
            {
                _version = value;
                RaisePropertyChanged(nameof(Version));
            }
        }
        public bool IsCarteTPAvailable
        {
            get { return _isCarteTPAvailable; }
            set
            {
                _isCarteTPAvailable = value;
                RaisePropertyChanged(nameof(IsCarteTPAvailable));
            }
        }

        /// <summary>
        /// Validation flow: with biometrics available and tokens still valid, a successful
        /// biometric prompt reuses the session; a failed or cancelled prompt logs out, and any case
        /// not yet logged in goes through SignInAsync before DoAuthentication.
        /// </summary>
        public override async Task DoOnValidateCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;
                var isLoggedIn = false;
                var isBiometricCancelled = false;
                var isTokensValide = false;

                // The true argument lets a device PIN or pattern count when no fingerprint is
                // enrolled.
                if (await CrossFingerprint.Current.IsAvailableAsync(true))
                {
                    isTokensValide = await _authService.EnsureLoggedInAsync();

                    if (isTokensValide)
                    {
                        if (await CheckDeviceCredentials())
                        {
                            isLoggedIn = true;
                            isBiometricCancelled = false;
                        }
                        else
                            isBiometricCancelled = true;
                    }
                }

                // Logout errors are swallowed so the interactive sign-in below still runs.
                if (isBiometricCancelled)
                {
                    try
                    {
                        await _authService.LogoutAsync();
                    }
                    catch (Exception e) { }
                }

                if (!isLoggedIn)
                {
                    // Restores the busy flag that CheckDeviceCredentials cleared for the prompt.
                    IsBusy = true;

                    if (await _authService.SignInAsync())
                    {
                        isLoggedIn = true;
                        _loggerService.Info($"SignIn OK");
                    }
                }

                if (isLoggedIn)
                {
                    await DoAuthentication();
                }

            }
            catch (Exception ex)
            {
                await SetExceptionAndShowMessage(ex);
                // Clears the card flag so waiting screens are not left spinning after a failure.
                Constants.IsTpCardLoading = false;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand OnCarteTPCommand
        {
            get { return _onCarteTPCommand ??= new Command(async x => await DoOnCarteTPCommand(x)); }
        }

        /// <summary>
        /// Opens the stored card letter after a biometric check; no network is used here.
        /// </summary>
        public async Task DoOnCarteTPCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                ///Authentication biométrique
                AuthenticationRequestConfiguration request = new AuthenticationRequestConfiguration($"{(IsSanteApp ? "Santé" : "Expat")} QUALAREL", Resources["Auth_carteTP_biometrie"])
                {
                    AllowAlternativeAuthentication = true,
                };

                // ConfigureAwait(false) may resume off the UI thread, which is why navigation
                // below is marshalled back with BeginInvokeOnMainThread.
                FingerprintAuthenticationResult result = await CrossFingerprint.Current.AuthenticateAsync(request).ConfigureAwait(false);

                if (result.Authenticated)
                {
                    await Task.Delay(TimeSpan.FromSeconds(1));

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _navigation.PushAsync(new CourrierCarteTPView()); ;
                    });
                }

                IsBusy = false;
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

        public ICommand OnFirstConnexionCommand
        {
            get { return _onFirstConnexionCommand ??= new Command(async x => await DoOnFirstConnexionCommand(x)); }
        }

        /// <summary>
        /// First connection: any existing session is dropped before sign-up, then the shared
        /// authentication sequence runs.
        /// </summary>
        public async Task DoOnFirstConnexionCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;

                IsBusy = true;

                try
                {
                    // Failures are ignored so a missing or broken session does not block sign-up.
                    await _authService.LogoutAsync();
                }
                catch (Exception e) { }

                if (await _authService.SignUpAsync())
                {
                    await DoAuthentication();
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

        /// <summary>
        /// Post-login sequence; each gate (internet, version, member info, reimbursements) either
        /// shows a message and stops or passes to the next, and only the last step replaces the
        /// main page.
        /// </summary>
        async Task DoAuthentication()
        {
            IsBusy = true;

            // Only full internet access passes; a captive portal or no network shows the popup and
            // ends here.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                var popupInternet = new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]);
                await _navigation.PushPopupAsync(popupInternet);
                return;
            }

            _loggerService.Info($"Start Check version");
            DTOs.VersionWebDTO version = await _dataTransferHandlerService.GetVersionAsync();

            // No response or an empty verdict is treated as the service being down, with a
            // separate weekend wording.
            if (version == null || string.IsNullOrEmpty(version.IsAuthorizedVersion))
            {

                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                {
                    if (await ShowExceptionOrErrorMessage(Resources["MsgAppDownWeekEnd"]))
                        return;
                }
                else
                {
                    if (await ShowExceptionOrErrorMessage(Resources["MsgAppDown"]))
                        return;
                }
            }
            else
            {
                // A server message is shown whatever the verdict, before the verdict is acted on.
                if (!string.IsNullOrEmpty(version.Message))
                    await ShowExceptionOrErrorMessage(version.Message);

                // Only the exact value "O" lets the sequence continue; any other value shows the
                // update message.
                if (version.IsAuthorizedVersion != "O")
                {
                    // The [*] placeholder takes the app name and [#] the store name for the
                    // current platform.
                    await ShowExceptionOrErrorMessage(Resources["MsgUnauthorizedVersion"].Replace("[*]", Settings.AppName).Replace("[#]", Device.RuntimePlatform == Device.Android ? "Google Play" : "App Store"));
                }
                else
                {
                    _loggerService.Info($"End Check version");

                    _loggerService.Info($"Start Get MonCompte");
                    var getMonCompteResponse = await _dataTransferHandlerService.GetMemberInfoAsync();

                    // Member data counts as missing when the call fails or when no membership was
                    // loaded into Constants.User, since the loaders index Memberships.
                    if (getMonCompteResponse == null || !getMonCompteResponse.Value || Constants.User == null || !(Constants.User.Memberships?.Any() ?? false))
                    {
                        // The message is posted to the UI thread because earlier awaits may have
                        // resumed elsewhere.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                                await ShowExceptionOrErrorMessage(Resources["MsgAppDownWeekEnd"]);
                            else
                                await ShowExceptionOrErrorMessage(Resources["MsgAppDown"]);
                        });
                    }
                    else
                    {
                        _loggerService.Info($"End Get MonCompte");

                        _loggerService.Info($"Start Get Decomptes");
                        var getDecompteResponse = await _dataTransferHandlerService.GetReimbursementsAsync();

                        if (getDecompteResponse == null || !getDecompteResponse.Value)
                        {
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                                    await ShowExceptionOrErrorMessage(Resources["MsgAppDownWeekEnd"]);
                                else
                                    await ShowExceptionOrErrorMessage(Resources["MsgAppDown"]);
                            });
                        }
                        else
                        {
                            _loggerService.Info($"End Get Decomptes");

                            // The local database is filled before the dashboard is shown.
                            await DatabaseFeederService.FeedDatabase();

                            Constants.IsExpiredSession = false;
                            // Flags are raised before the page swap so the dashboard sees loading
                            // in progress from its first display.
                            Constants.LoadingGaranties = Constants.LoadingCourrierCarteTP = Constants.IsTpCardLoading = true;
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                App.Current.MainPage = new MasterDetailPage(new DashboardView());
                            });

                            // Loaders run one after another on a worker thread; each first checks
                            // the session without refreshing it, so an expired session skips the
                            // remaining loaders.
                            await Task.Run(async () =>
                            {
                                if (await _authService.EnsureLoggedInWithoutRefreshAsync())
                                    await LoadGaranties().ConfigureAwait(false);

                                if (IsSanteApp)
                                {
                                    if (await _authService.EnsureLoggedInWithoutRefreshAsync())
                                        await LoadCourrierCarteTP().ConfigureAwait(false);

                                    if (await _authService.EnsureLoggedInWithoutRefreshAsync())
                                        await LoadCertificates().ConfigureAwait(false);
                                }
                            })
                            .ConfigureAwait(false);

                            // A loader that did not run (another flavour's, or after a failed
                            // session check) has left its flag set.
                            Constants.LoadingGaranties = Constants.LoadingCourrierCarteTP = Constants.IsTpCardLoading = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Downloads one card letter per certificate year for the principal member and saves each
        /// year as its own PDF.
        /// </summary>
        async Task LoadCourrierCarteTP()
        {
            // The principal member is taken as the first membership's internal member id.
            var idInterneAdherentPrincipal = Constants.User.Memberships[0]?.Details?.InternalMemberId;

            // Gathers every card of beneficiaries whose internal id matches the principal, across
            // all memberships, ordered by year ascending.
            var certificats = Constants.User.Memberships.SelectMany(x => x.BeneficiariesList?.Beneficiaries ?? new List<Beneficiary>())?.Where(x=> x.InternalId == idInterneAdherentPrincipal)?.Where(x => x.CarteTPList?.CarteTPs != null)?.SelectMany(x => x.CarteTPList?.CarteTPs)?.OrderBy(x => x.CertificateYear);

            if (certificats != null && certificats.Any() && certificats.Select(x => x.CertificateYear).Count() >= 1)
            {
                // DistinctBy keeps the first card of each year, so years 2023, 2024, 2024 lead to
                // two downloads.
                foreach (var certificat in certificats.DistinctBy(x => x.CertificateYear))
                {
                    var courrierCarteTP = await _dataTransferHandlerService.GetCourrierCarteTPAsync(certificat.CertificateId).ConfigureAwait(false);

                    if (null != courrierCarteTP)
                    {
                        try
                        {
                            // The previous file for that year is removed before the new bytes are
                            // written.
                            File.Delete(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{certificat.CertificateYear}.pdf"));
                            File.WriteAllBytes(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{certificat.CertificateYear}.pdf"), courrierCarteTP);

                            // The earliest year's letter becomes the path used by the card-letter
                            // shortcut; if that year's download fails, the stored path is not
                            // updated.
                            if (certificat == certificats.First())
                            {
                                Preferences.Set("currentCertificatPath", Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{certificats.First().CertificateYear}.pdf"));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A letter that cannot be written is skipped, and the other years are
                            // still fetched.
                            _loggerService.Error(ex: ex);
                        }
                    }

                }
            }


            // Cleared in every case that does not throw, including when no cards are found.
            Constants.LoadingCourrierCarteTP = false;
        }

        /// <summary>
        /// Downloads the guarantees document and keeps it only when it is a non-empty PDF.
        /// </summary>
        async Task LoadGaranties()
        {
            var garanties = await _dataTransferHandlerService.GetMesGarantiesAsync().ConfigureAwait(false);

            // The old file is deleted first, so an empty or non-PDF response leaves no stale
            // document behind.
            File.Delete(Path.Combine(FileSystem.AppDataDirectory, $"Garanties.pdf"));

            // The type check ignores case, so "PDF" and "pdf" both pass.
            if (!string.IsNullOrEmpty(garanties?.Base64File) && garanties?.Garanties?.FileType?.ToLower() == "pdf")
            {
                try
                {
                    File.WriteAllBytes(Path.Combine(FileSystem.AppDataDirectory, $"Garanties.pdf"), Convert.FromBase64String(garanties?.Base64File));
                }
                catch (Exception ex)
                {
                    // The flag below is still cleared, so My benefits stops waiting.
                    _loggerService.Error(ex: ex);
                }
            }

            Constants.LoadingGaranties = false;
        }

        /// <summary>
        /// Rebuilds the local card table: the table is emptied, then each beneficiary's cards are
        /// downloaded, unzipped and stored with encrypted images.
        /// </summary>
        async Task LoadCertificates()
        {
            TpCardRepository repo = null;
            try
            {
                {
                    repo = _repositoryFactory.GetTpCardRepository();
                    // Dropping first means any early return below leaves the table only partly
                    // refilled.
                    await repo.DropAsync();

                    foreach (var beneficiary in Constants.User.Memberships.Where(x => x.BeneficiariesList?.Beneficiaries != null).SelectMany(x => x.BeneficiariesList.Beneficiaries.Select(b => b)))
                    {
                        // Checked per beneficiary so an expired session stops the loop without
                        // further downloads.
                        if (!await _authService.EnsureLoggedInWithoutRefreshAsync())
                            break;

                        foreach (var card in beneficiary.CarteTPList?.CarteTPs?.Where(x => x != null) ?? Enumerable.Empty<CarteTP>())
                        {
                            _loggerService.Debug($"====> {beneficiary.FullName} : {card.CertificateId}");

                            var data = await _dataTransferHandlerService.GetTPCardAsync(card.CertificateId).ConfigureAwait(false);

                            // An expired session or a missing card response ends the whole load,
                            // not just this card; the finally block still clears the flag.
                            if (Constants.IsExpiredSession)
                                return;

                            if (null == data)
                                return;

                            var isDataDownloaded = await _fileService.DownloadTPCard(data).ConfigureAwait(false);

                            // A failed download skips only this card.
                            if (!isDataDownloaded)
                                continue;

                            var files = _fileService.DeZipFile(card.CertificateId);

                            if (files?.Any() ?? false)
                            {
                                // The key from SetKey; the same key must be used when the images
                                // are later decrypted.
                                var key = await GetKey();

                                var existingTpCards = await repo.GetItemsAsync(x => x.CertificateId == card.CertificateId && x.Beneficiary == beneficiary.FullName).ConfigureAwait(false);

                                // Files come in triples per card side set; 6 extracted files give
                                // i = 1 and 2, producing two entities.
                                for (int i = 1; i <= files.Count / 3; i++)
                                {
                                    // Each image is read from the triple whose file name carries
                                    // this certificate id and index, Base64-encoded, then
                                    // encrypted with the stored key.
                                    TpCardEntity tpCardEntity = new TpCardEntity()
                                    {
                                        Year = card.CertificateYear,
                                        CertificateId = card.CertificateId,
                                        Beneficiary = beneficiary.FullName,
                                        UpdatedAt = DateTime.Now,
                                        Recto = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(files.First(x => x.Contains($"recto_{card.CertificateId}_{i}.")))), key),
                                        Verso = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(files.First(x => x.Contains($"verso_{card.CertificateId}_{i}.")))), key),
                                        Datamatrix = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(files.First(x => x.Contains($"datamatrix_{card.CertificateId}_{i}.")))), key),
                                    };

                                    await repo.InsertItemAsync(tpCardEntity).ConfigureAwait(false);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                _loggerService.Error(ex: e);
            }
            finally
            {
                // Always cleared, even on an exception, so the dashboard stops waiting for cards.
                Constants.IsTpCardLoading = false;
            }
        }

        /// <summary>
        /// Creates the encryption key once per install; an existing key is left untouched so
        /// previously stored images stay readable.
        /// </summary>
        async Task SetKey()
        {
            try
            {
                var storedKey = await GetKey();

                if (string.IsNullOrEmpty(storedKey))
                {
                    const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

                    // 128 random bytes give a 128-character key.
                    var randomBytes = new byte[128];
                    using (var rng = RandomNumberGenerator.Create())
                        rng.GetBytes(randomBytes);

                    // Each byte picks a character by remainder; example: byte 65 gives 65 % 62 =
                    // 3, the character 'D'.
                    var key = new string(randomBytes.Select(b => chars[b % chars.Length]).ToArray());

                    try
                    {
                        await SecureStorage.SetAsync("oauth_key", key);
                    }
                    catch (Exception e)
                    {
                        // When secure storage throws, the key goes to plain preferences, which
                        // GetKey reads in the same failure case.
                        Preferences.Set("oauth_key", key);
                    }
                }
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex: ex);
            }
        }

        /// <summary>
        /// Reads the key from secure storage, falling back to preferences when secure storage
        /// throws; returns null or empty if no key was ever stored.
        /// </summary>
        async Task<string> GetKey()
        {
            try
            {
                return await SecureStorage.GetAsync("oauth_key");
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex: ex);

                return Preferences.Get("oauth_key", String.Empty);
            }
        }

        /// <summary>
        /// Fills the three encrypted images of an existing entity from files given in the order
        /// recto, verso, datamatrix; the list needs at least three entries, and the same entity is
        /// returned.
        /// </summary>
        async Task<TpCardEntity> AddPartOfCertificate(TpCardEntity tPCardEntity, List<string> urls)
        {
            var key = await GetKey();

            tPCardEntity.Recto = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(urls[0])), key);
            tPCardEntity.Verso = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(urls[1])), key);
            tPCardEntity.Datamatrix = _cryptographyService.Encrypt(Convert.ToBase64String(File.ReadAllBytes(urls[2])), key);

            return tPCardEntity;
        }

        /// <summary>
        /// Shows the biometric prompt for an existing session and reports only whether it
        /// succeeded; cancel and failure both give false.
        /// </summary>
        async Task<bool> CheckDeviceCredentials()
        {
            // Cleared so the busy indicator does not sit over the system prompt.
            IsBusy = false;

            AuthenticationRequestConfiguration request = new AuthenticationRequestConfiguration($"{(IsSanteApp ? "Santé" : "Expat")} QUALAREL", Resources["Authentication_biometric"])
            {
                AllowAlternativeAuthentication = true,
                CancelTitle = Resources["BtnCancel"]
            };

            FingerprintAuthenticationResult result = await CrossFingerprint.Current.AuthenticateAsync(request).ConfigureAwait(false);

            if (result.Authenticated)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when a letter path is stored, biometrics are available, this is the Santé
        /// build and the file still exists; the empty-path check comes first, so FileInfo is never
        /// built from an empty string.
        /// </summary>
        async Task SetCarteTPAvailability() => IsCarteTPAvailable = !string.IsNullOrEmpty(Preferences.Get("currentCertificatPath", string.Empty)) && await CrossFingerprint.Current.IsAvailableAsync(true) && IsSanteApp && new FileInfo(Preferences.Get("currentCertificatPath", string.Empty)).Exists;

        static void SetUserLanguage()
        {
            // Only a stored value of "FRA" selects French; unset or any other value gives English.
            Constants.CultureInfo = Preferences.Get("language", string.Empty) == "FRA" ? "FR" : "EN";
        }

        async Task ShowFirstConnectionPopupIfNeeded()
        {
            // Defaults to true when never stored, so a fresh install shows the popup.
            var mustShowInfoFirstConnectionPopup = Preferences.Get("showInfoFirstConnectionPopup", defaultValue: true);

            if (mustShowInfoFirstConnectionPopup)
            {
                var popup = new PopupPageView();
                await _navigation.PushPopupAsync(popup);
            }
        }

        /// <summary>
        /// On a rooted device, waits for the alert to be dismissed, then asks the platform service
        /// to close the app and reports true.
        /// </summary>
        async Task<bool> IsDeviceRooted()
        {
            bool isRooted = Xamarin.Forms.RootCheck.RootCheck.Current.IsDeviceRooted();
            if ( isRooted)
            {
                // The popup completes this source when closed, which holds CloseApp back until the
                // user has read the message.
                TaskCompletionSource<bool> tcsPopup = new TaskCompletionSource<bool>();
                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgRoot"], tcs: tcsPopup));
                await tcsPopup.Task;


                DependencyService.Get<IDeviceService>().CloseApp();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the label from a localized prefix and the installed app version string.
        /// </summary>
        void SetVersion()
        {
            Version = Resources["LblVersion"] + " " + AppInfo.VersionString + " © QUALAREL";
        }


    }
}
