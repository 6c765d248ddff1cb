/*
 * Builds a fixed, localized list of grouped web links and opens the one the user taps in a
 * browser. The constructor starts Init without awaiting it. Init waits one second, then fills
 * Links with one of two fixed sets of groups, chosen by IsSanteApp. The view binds to Links and
 * OnLinkCommand. DoOnLinkCommand turns the tapped wrapper's address into a full URL and passes it
 * to Browser.OpenAsync. Both methods send a busy-true message over MessagingCenter at the start
 * and a busy-false message from a finally block, so listeners get the busy-false message whether
 * or not an error was thrown.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.ViewModels.Wrappers;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    /// <summary>
    /// Page model for the links page; every string shown comes from the Resources indexer, so the
    /// texts and addresses follow the resource culture.
    /// </summary>
    public class UsefulLinksViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Backing field for Links; it is null until Init has passed its delay.
        /// </summary>
        private ObservableCollection<UsefulLinkGroupWrapper> _links;
        /// <summary>
        /// Cached command instance, created on the first read of OnLinkCommand.
        /// </summary>
        private ICommand _onLinkCommand;

        #endregion

        #region Constructor

        public UsefulLinksViewModel(INavigation navigation) 
            : base(navigation)
        {
            // Init is async void and runs only up to its first await here, so the constructor
            // returns before Links is set.
            Init();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Errors thrown while building the groups are caught here, because an async void method
        /// has no task a caller could observe.
        /// </summary>
        private async void Init()
        {
            try
            {
                // The sender is the string "UsefulIsBusy", the message name is empty and the
                // argument is true; a subscriber must use the same sender type, name and bool
                // argument to receive it.
                MessagingCenter.Send("UsefulIsBusy", string.Empty, true);

                // The one-second wait happens before any group is built, so the page shows its
                // busy state for at least that long.
                await Task.Delay(TimeSpan.FromSeconds(1));

                // Assigning through the setter raises one change notification for the new
                // collection; each later Add reaches the view through the collection's own change
                // events.
                Links = new ObservableCollection<UsefulLinkGroupWrapper>();

                // When true, five groups are added (health, travel, prevention, illness, pension
                // titles); otherwise three groups are added.
                if (IsSanteApp)
                {
                    // Each group is filled with collection-initializer syntax, which calls Add on
                    // the group for every UsefulLinkWrapper; each wrapper pairs a display-text key
                    // with a link key.
                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblLinkHealthTitle"])
                    {
                        new UsefulLinkWrapper(Resources["LblAmeli"], Resources["LblAmeliLink"]),
                        new UsefulLinkWrapper(Resources["LblAmeliDirect"], Resources["LblAmeliDirectLink"]),
                        new UsefulLinkWrapper(Resources["LblAmeliSante"], Resources["LblAmeliSanteLink"]),
                        new UsefulLinkWrapper(Resources["LblAmeliSophia"], Resources["LblAmeliSophiaLink"]),
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblTripTitle"])
                    {
                        new UsefulLinkWrapper(Resources["LblTripGouv"], Resources["LblTripGouvLink"]),
                        new UsefulLinkWrapper(Resources["LblTripCfe"], Resources["LblTripCfeLink"])
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblPreventionTitle"])
                    {
                        new UsefulLinkWrapper(Resources["LblPreventionTabac"], Resources["LblPreventionTabacLink"]),
                        new UsefulLinkWrapper(Resources["LblPreventionFood"], Resources["LblPreventionFoodLink"])
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblMaladyTitle"])
                    {
                        new UsefulLinkWrapper(Resources["LblMaladyParkinson"], Resources["LblMaladyParkinsonLink"]),
                        new UsefulLinkWrapper(Resources["LblMaladyAlzheimer"], Resources["LblMaladyAlzheimerLink"])
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblPensionTitle"])
                    {
                        new UsefulLinkWrapper(Resources["LblPensionMarel"], Resources["LblPensionMarelLink"]),
                        new UsefulLinkWrapper(Resources["LblPensionInfo"], Resources["LblPensionInfoLink"])
                    });
                }
                else
                {
                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblLinkHealthAdvices"])
                    {
                        new UsefulLinkWrapper(Resources["LblPasteurText"], Resources["LblPasteurLink"]),
                        new UsefulLinkWrapper(Resources["LblOmsText"], Resources["LblOmsLink"]),
                        new UsefulLinkWrapper(Resources["LblCdcText"], Resources["LblCdcLink"]),
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblCfe"])
                    {
                        new UsefulLinkWrapper(Resources["LblCfeText"], Resources["LblCfeLink"]),
                    });

                    Links.Add(new UsefulLinkGroupWrapper(Resources["LblTripExpat"])
                    {
                        new UsefulLinkWrapper(Resources["LblTripAdvicesText"], Resources["LblTripAdvicesLink"]),
                        new UsefulLinkWrapper(Resources["LblEnglishTripAdvicesText"], Resources["LblEnglishTripAdvicesLink"]),
                        new UsefulLinkWrapper(Resources["LblWorldOfExpatText"], Resources["LblWorldOfExpatLink"]),
                        new UsefulLinkWrapper(Resources["LblSmartTravellerText"], Resources["LblSmartTravellerLink"]),
                        new UsefulLinkWrapper(Resources["LblCanadianText"], Resources["LblCanadianLink"]),
                    });
                }
            }
            catch (Exception ex)
            {
                // The exception and a status carrying its message are stored on the static
                // Constants, where other code can read them after this method ends.
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };

                // The service-down message is awaited before logging, so the log entry is written
                // once that call returns.
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);

                _loggerService.Error(ex);
            }
            finally
            {
                // Clears the busy signal after success or failure alike.
                MessagingCenter.Send("UsefulIsBusy", string.Empty, false);
            }
        }

        #endregion

        #region Notified properties

        /// <summary>
        /// The setter notifies even when the same instance is assigned again.
        /// </summary>
        public ObservableCollection<UsefulLinkGroupWrapper> Links
        {
            get { return _links; }
            set
            {
                _links = value;
                RaisePropertyChanged(nameof(Links));
            }
        }

        public ICommand OnLinkCommand
        {
            // The command is built on the first read and reused; its async lambda is not awaited
            // by Command, so errors are handled inside DoOnLinkCommand.
            get { return _onLinkCommand ?? (_onLinkCommand = new Command(async x => await DoOnLinkCommand(x))); }
        }

        private async Task DoOnLinkCommand(object param)
        {
            try
            {
                // A tap while IsBusy is true opens nothing, but the finally block still sends the
                // busy-false message.
                if (!IsBusy)
                {
                    MessagingCenter.Send("UsefulIsBusy", string.Empty, true);

                    UsefulLinkWrapper linkWrapper = param as UsefulLinkWrapper;

                    // A secure address is opened as it is; any other gets the plain scheme.
                    string url = linkWrapper.Link.StartsWith("https://") ? linkWrapper.Link : "http://" + linkWrapper.Link.Replace("http://", "");

                    // SystemPreferred uses the platform's in-app browser view, with the title
                    // hidden, a white toolbar and dark grey controls.
                    var options = new BrowserLaunchOptions { LaunchMode = BrowserLaunchMode.SystemPreferred, TitleMode = BrowserTitleMode.Hide, PreferredToolbarColor = Color.White, PreferredControlColor = Color.FromHex("#333333") };

                    // The command finishes only after the browser call returns; a launch failure
                    // goes to the catch.
                    await Browser.OpenAsync(url, options);
                }
            }
            catch (Exception ex)
            {
                // The cast, URL and browser errors are all reported through this shared helper.
                await SetExceptionAndShowMessage(ex);
            }
            finally
            {
                MessagingCenter.Send("UsefulIsBusy", string.Empty, false);
            }
        }

        #endregion

    }
}
