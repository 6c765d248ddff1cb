/*
 * Shows the selected beneficiary's stored card images for one chosen year as a carousel of pages,
 * with previous and next navigation, zoom, and printing or sharing of a per-year PDF letter kept
 * in app data. The constructor gets the decryption service and card repository, starts Init, and
 * subscribes to language changes to refresh the title and the last-update label. Choosing a year
 * sets the radio images and _selectedYear, then RefreshCarousel loads, filters and decrypts cards
 * into TpCards. Setting TpCards, CurrentCard or Position reruns CheckForButtonColors. Most
 * commands return early while IsBusy is set, and IsLoaded marks a carousel load in progress.
 */
namespace IxraTia.Sante.ViewModels
{
    using IxraTia.Sante.Commons;
    using IxraTia.Sante.Models;
    using IxraTia.Sante.Repositories;
    using IxraTia.Sante.Services;
    using IxraTia.Sante.Services.Interfaces;
    using IxraTia.Sante.ViewModels.Wrappers;
    using IxraTia.Sante.Views;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class TPCardViewModel : BaseViewModel
    {
        #region -- Private attributes --
        private readonly ICryptographyService _cryptographyService;
        private readonly TpCardRepository _tpCardRepository;
        private List<string> _urls;
        /// <summary>
        /// Year whose cards RefreshCarousel keeps and whose PDF name print and send build; it is
        /// assigned only in DoOnSelectedYearCommand, so it stays 0 until a year is chosen.
        /// </summary>
        private int _selectedYear;
        private IEnumerable<TpCardEntity> _cardEntities;
        private bool _isTPCardAvailable;
        private bool _isTPCardNotAvailable;
        private ObservableCollection<TpCardWrapper> _tpCards;
        private TpCardWrapper _currentCard;
        private bool _isLoaded;
        private bool _isZoom;
        private bool _isYearVisible;
        private int _firstYear;
        private int _secondYear;
        private ImageSource _imageFirstYear;
        private ImageSource _imageSecondYear;
        private string _lastUpdate;
        /// <summary>
        /// Index into TpCards of the page on screen, kept in step with CurrentCard by the previous
        /// and next commands.
        /// </summary>
        private int _position;
        private bool _isPreviousAvailable;
        private bool _isNextAvailable;
        private ICommand _onPrintCommand;
        private ICommand _onZoomCommand;
        private ICommand _onSendCommand;
        private ICommand _onSelectedYearCommand;
        private ICommand _onPreviousCommand;
        private ICommand _onNextCommand;
        #endregion

        #region -- Constructor --
        public TPCardViewModel(INavigation navigation) : base(navigation)
        {
            // The title resource depends on which app flavour IsSanteApp reports.
            Title = IsSanteApp ? Resources[$"{nameof(Properties.SanteResources.BtnMenuTPCard)}"] : Resources[$"{nameof(Properties.SanteResources.BtnMenuMyBenefits)}"];
            _cryptographyService = DependencyService.Get<ICryptographyService>();
            _tpCardRepository = new RepositoryFactory().GetTpCardRepository();
            Init();

            // Removing any earlier registration first means this instance never holds two
            // "ChangeLanguage" handlers.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Title = IsSanteApp ? Resources[$"{nameof(Properties.SanteResources.BtnMenuTPCard)}"] : Resources[$"{nameof(Properties.SanteResources.BtnMenuMyBenefits)}"];
                // CurrentCard is null until a year has loaded, hence the null-conditional check;
                // the label is rebuilt in the new language with the same format as the CurrentCard
                // setter.
                if (CurrentCard?.UpdatedAt != null)
                {
                    // The escaped \h prints a literal h, so a time of 14:07 renders as "14h07"
                    // after the day/month/two-digit-year part and the literal "à".
                    LastUpdate = $"{Resources[$"{nameof(Properties.SanteResources.LblLastUpdate)}"]}{CurrentCard.UpdatedAt.Value.ToString("dd/MM/yy à HH\\hmm")}";
                }
                else
                {
                    LastUpdate = string.Empty;
                }
            });
        }
        #endregion

        #region -- Private methods --
        /// <summary>
        /// Being async void, no exception can reach the constructor, so every failure is caught
        /// here. Both flags stay set through the one-second delay and until the coming-soon popup
        /// has been pushed, so the zoom and year commands are refused until then.
        /// </summary>
        private async void Init()
        {
            try
            {
                IsLoaded = true;
                IsBusy = true;
                IsBusy = true;

                await Task.Delay(TimeSpan.FromSeconds(1));

                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources[$"{nameof(Properties.SanteResources.MsgComingSoon)}"], Resources[$"{nameof(Properties.SanteResources.TitlePopupInfo)}"]));
            }
            catch (Exception ex)
            {
                // The exception and a status carrying its message are stored in shared Constants
                // before logging.
                IxraTia.Sante.Commons.Constants.Exception = ex;
                IxraTia.Sante.Commons.Constants.Status = new Statut { Message = ex.Message };
                _loggerService.Error(ex);
            }
            finally
            {
                IsBusy = false;
                IsLoaded = false;
            }
        }

        /// <summary>
        /// Returns true only when the beneficiary has cards and at least one matches _selectedYear.
        /// It returns false when there are none, and also on any exception, which is logged. If
        /// cards exist but none match the year, First throws InvalidOperationException and the
        /// catch turns that into false.
        /// </summary>
        private async Task<bool> RefreshCarousel()
        {
            try
            {
                await Task.Delay(150);
                // Cards are matched by exact equality of the beneficiary name with the selected
                // beneficiary's FullName.
                var cards = await _tpCardRepository.GetItemsAsync(x => x.Beneficiary == Constants.SelectedBeneficiary.FullName);
                var key = await GetKey();

                // Assigning an empty collection runs the setter's CheckForButtonColors with zero
                // pages. The Add calls below do not rerun it; the CurrentCard assignment does.
                TpCards = new ObservableCollection<TpCardWrapper>();
                if (cards?.Any() is true)
                {
                    // Each card yields two pages, front with flag false then back with flag true,
                    // both with the same decrypted datamatrix. Three cards for the year give six
                    // pages at positions 0 to 5, with fronts at even indexes.
                    foreach (var card in cards.Where(x => x.Year == _selectedYear))
                    {
                        TpCards.Add(new TpCardWrapper(_cryptographyService.Decrypt(card.Recto, key), false, _cryptographyService.Decrypt(card.Datamatrix, key), card.UpdatedAt, card.Year));
                        TpCards.Add(new TpCardWrapper(_cryptographyService.Decrypt(card.Verso, key), true, _cryptographyService.Decrypt(card.Datamatrix, key), card.UpdatedAt, card.Year));
                    }
                    // Position is not reset here, so the buttons are recomputed against whatever
                    // Position held before.
                    CurrentCard = TpCards.First();
                    IsLoaded = false;
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Derives the previous and next availability flags from the page count and Position. With
        /// six pages, Position 0 enables only next, Position 3 enables both, and Position 5 enables
        /// only previous. With one page at Position 0, next stays enabled, but DoOnNextCommand does
        /// nothing because 0 + 1 is not below 1.
        /// </summary>
        private void CheckForButtonColors()
        {
            int pageCount = TpCards?.Select(x => x.Card).Count() ?? 0;

            if (pageCount == 0)
            {
                IsNextAvailable = IsPreviousAvailable = false;
            }
            else
            {
                if (Position == 0)
                {
                    IsPreviousAvailable = false;
                    IsNextAvailable = true;
                }
                else
                {
                    IsPreviousAvailable = true;
                    IsNextAvailable = pageCount - 1 != Position;
                }
            }
        }

        /// <summary>
        /// Reads the decryption key from SecureStorage. If that read throws, it falls back to the
        /// same key name in Preferences, with an empty string as the default.
        /// </summary>
        private async Task<string> GetKey()
        {
            try
            {
                return await SecureStorage.GetAsync("oauth_key");

            }
            catch (Exception)
            {
                return Preferences.Get("oauth_key", string.Empty);
            }
        }
        #endregion

        #region -- Public properties --
        public bool IsTPCardAvailable
        {
            get => _isTPCardAvailable;
            // Setting this also sets IsTpCardNotAvailable to the opposite value. Setting
            // IsTpCardNotAvailable directly does not update this property.
            set
            {
                _isTPCardAvailable = value;
                RaisePropertyChanged(nameof(IsTPCardAvailable));
                IsTpCardNotAvailable = !_isTPCardAvailable;
            }
        }

        public bool IsTpCardNotAvailable
        {
            get => _isTPCardNotAvailable;
            set
            {
                _isTPCardNotAvailable = value;
                RaisePropertyChanged(nameof(IsTpCardNotAvailable));
            }
        }

        public ObservableCollection<TpCardWrapper> TpCards
        {
            get => _tpCards;
            set
            {
                _tpCards = value;
                RaisePropertyChanged(nameof(TpCards));
                CheckForButtonColors();
            }
        }

        public TpCardWrapper CurrentCard
        {
            get => _currentCard;
            // The value is dereferenced without a null check, so null must never be assigned.
            // LastUpdate is rebuilt from the new card, and then the buttons are recomputed.
            set
            {
                _currentCard = value;
                RaisePropertyChanged(nameof(CurrentCard));
                if (_currentCard.UpdatedAt != null)
                    LastUpdate = $"{Resources[$"{nameof(Properties.SanteResources.LblLastUpdate)}"]}{_currentCard.UpdatedAt.Value.ToString("dd/MM/yy à HH\\hmm")}";
                else
                    LastUpdate = string.Empty;
                CheckForButtonColors();
            }
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                RaisePropertyChanged(nameof(IsLoaded));
            }
        }

        public bool IsZoom
        {
            get => _isZoom;
            set
            {
                _isZoom = value;
                RaisePropertyChanged(nameof(IsZoom));
            }
        }

        public bool IsYearVisible
        {
            get => _isYearVisible;
            set
            {
                _isYearVisible = value;
                RaisePropertyChanged(nameof(IsYearVisible));
            }
        }

        public int FirstYear
        {
            get => _firstYear;
            set
            {
                _firstYear = value;
                RaisePropertyChanged(nameof(FirstYear));
            }
        }

        public int SecondYear
        {
            get => _secondYear;
            set
            {
                _secondYear = value;
                RaisePropertyChanged(nameof(SecondYear));
            }
        }

        public ImageSource ImageFirstYear
        {
            get => _imageFirstYear;
            set
            {
                _imageFirstYear = value;
                RaisePropertyChanged(nameof(ImageFirstYear));
            }
        }

        public ImageSource ImageSecondYear
        {
            get => _imageSecondYear;
            set
            {
                _imageSecondYear = value;
                RaisePropertyChanged(nameof(ImageSecondYear));
            }
        }

        public string LastUpdate
        {
            get => _lastUpdate;
            set
            {
                _lastUpdate = value;
                RaisePropertyChanged(nameof(LastUpdate));
            }
        }

        public int Position
        {
            get => _position;
            // Every change, including the previous and next steps, re-evaluates the navigation
            // buttons.
            set
            {
                _position = value;
                RaisePropertyChanged(nameof(Position));
                CheckForButtonColors();
            }
        }

        public bool IsPreviousAvailable
        {
            get => _isPreviousAvailable;
            set
            {
                _isPreviousAvailable = value;
                RaisePropertyChanged(nameof(IsPreviousAvailable));
            }
        }

        public bool IsNextAvailable
        {
            get => _isNextAvailable;
            set
            {
                _isNextAvailable = value;
                RaisePropertyChanged(nameof(IsNextAvailable));
            }
        }

        /// <summary>
        /// Each command is created on first access and reused afterwards.
        /// </summary>
        public ICommand OnPrintCommand => _onPrintCommand ?? (_onPrintCommand = new Command(async x => await DoOnPrintCommand(x)));

        private async Task DoOnPrintCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                IsBusy = true;

                // A selected year Y looks for "CourrierCarteTP_Y.pdf" in app data. The print
                // service gets a read stream of that file and a document name without the
                // extension; if the file is missing, a popup explains that printing is impossible.
                if (new FileInfo(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{_selectedYear}.pdf")).Exists)
                    DependencyService.Get<IPrintService>().Print(File.OpenRead(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{_selectedYear}.pdf")), $"CourrierCarteTP_{_selectedYear}");
                else
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources[$"{nameof(Properties.SanteResources.MsgCantPrintCourrierCarteTP)}"]));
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

        public ICommand OnZoomCommand => _onZoomCommand ?? (_onZoomCommand = new Command(async x => await DoOnZoomCommand(x)));

        private async Task DoOnZoomCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                // While a year is loading, the user gets a loading popup instead of a zoom toggle;
                // with no pages, the command does nothing.
                if (IsLoaded) { await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources[$"{nameof(Properties.SanteResources.MsgCardLoading)}"])); return; }
                if (TpCards?.Any() != true) return;
                IsBusy = true;

                IsZoom = !IsZoom;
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

        public ICommand OnSendCommand => _onSendCommand ?? (_onSendCommand = new Command(async x => await DoOnSendCommand(x)));

        private async Task DoOnSendCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                IsBusy = true;

                // Uses the same per-year PDF as printing, shared through the platform share sheet
                // under the page title.
                if (new FileInfo(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{_selectedYear}.pdf")).Exists == true)
                {
                    var message = new ShareFileRequest
                    {
                        Title = Title,
                        File = new ShareFile(Path.Combine(FileSystem.AppDataDirectory, $"CourrierCarteTP_{_selectedYear}.pdf"))
                    };
                    await Share.RequestAsync(message);
                }
                else
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources[$"{nameof(Properties.SanteResources.MsgCantSendCourrierCarteTP)}"]));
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

        public ICommand OnSelectedYearCommand => _onSelectedYearCommand ?? (_onSelectedYearCommand = new Command(async x => await DoOnSelectedYearCommand(x)));

        /// <summary>
        /// param "first" selects the first year. Any other value, including null, selects the
        /// second year.
        /// </summary>
        private async Task DoOnSelectedYearCommand(object param)
        {
            try
            {
                // This command checks IsBusy but never sets it. It sets IsLoaded instead, which
                // blocks a second year selection and the zoom command until the finally block
                // runs.
                if (IsBusy) return;
                if (IsLoaded) return;
                IsLoaded = true;

                ImageFirstYear = param as string == "first" ? ImageSource.FromFile("radioyearselected.png") : ImageSource.FromFile("radioyear.png");
                ImageSecondYear = param as string == "first" ? ImageSource.FromFile("radioyear.png") : ImageSource.FromFile("radioyearselected.png");
                _selectedYear = param as string == "first" ? FirstYear : SecondYear;

                // On failure, the collection is replaced with an empty one so the previous year's
                // pages disappear, and a not-available popup is shown.
                if (await RefreshCarousel() is false)
                {
                    TpCards = new ObservableCollection<TpCardWrapper>();
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources[$"{nameof(Properties.SanteResources.MsgTpCardNotAvailable)}"]));
                }
            }
            catch (Exception ex)
            {
                _loggerService.Error(ex);
            }
            finally
            {
                IsLoaded = IsBusy = false;
            }
        }

        public ICommand OnPreviousCommand => _onPreviousCommand ?? (_onPreviousCommand = new Command(async x => await DoOnPreviousCommand(x)));

        private async Task DoOnPreviousCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                IsBusy = true;

                // Position is decremented before CurrentCard is assigned, so both setters evaluate
                // the buttons against the new index.
                if (Position > 0)
                {
                    Position--;
                    CurrentCard = TpCards[Position];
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

        public ICommand OnNextCommand => _onNextCommand ?? (_onNextCommand = new Command(async x => await DoOnNextCommand(x)));

        private async Task DoOnNextCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                IsBusy = true;
                int pageCount = TpCards?.Select(x => x.Card).Count() ?? 0;
                // The bound check keeps TpCards[Position] within range; with no pages, pageCount
                // is 0 and nothing moves.
                if (Position + 1 < pageCount)
                {
                    Position++;
                    CurrentCard = TpCards[Position];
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

        public override async Task DoOnBackCommand(object param)
        {
            // While zoomed, back only leaves zoom; otherwise it performs the base navigation.
            if (IsZoom) IsZoom = !IsZoom;
            else await base.DoOnBackCommand(param);
        }
        #endregion
    }
}
