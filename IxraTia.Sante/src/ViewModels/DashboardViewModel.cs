/*
 * Builds the home dashboard's bound state: button captions, member name and number, a
 * pending-reimbursement flag, the latest payment's date and amount, and tile images. Init reads
 * the logged-in member and the cached reimbursements in Constants, sets the bindable properties,
 * and raises a change for each one. The constructor runs Init once and subscribes it to
 * "ChangeLanguage" so every label is rebuilt from the resources of the new language. It also
 * listens for the "Session"/"Expired" message and, depending on Constants.IsExpiredSession, either
 * returns the user to authentication or shows a maintenance message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Services.Interfaces;
using Rg.Plugins.Popup.Extensions;
using IxraTia.Sante.Views;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        private readonly IPrirarexChatService _prirarexChatService;

        /// <summary>
        /// Tile image height in device units, set by Init from the screen width.
        /// </summary>
        private int _imageHeight;

        private string _lastPaymentDate;
        private string _lastPaymentAmount;
        private bool _isPendingReimbursement;

        private ImageSource _topLeftImageSource;
        private ImageSource _topRightImageSource;
        private ImageSource _bottomLeftImageSource;
        public DashboardViewModel(INavigation navigation) : base(navigation)
        {
            // Sets the instance flag and the shared static flag in Constants together.
            IsUserLogIn = Constants.IsUserLogIn = true;
            _prirarexChatService = DependencyService.Get<IPrirarexChatService>();

            Init();
            //Subscribe the message
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                Init();
            });
            // The subscriber key is the literal "Session", not this instance, so unsubscribing
            // first removes a handler left by an earlier dashboard and keeps one active.
            MessagingCenter.Unsubscribe<string>("Session", "Expired");
            MessagingCenter.Subscribe<string>("Session", "Expired", async sender =>
            {
                if ("Session" == sender)
                {
                    if (Constants.IsExpiredSession)
                    {
                        // The popup is shown first. The flag is then cleared so a later "Expired"
                        // message takes the maintenance branch. Last, the root page is replaced
                        // with a new navigation stack that starts at authentication.
                        await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgSessionEnd"], Resources["TitlePopupSession"]));
                        Constants.IsExpiredSession = false;
                        Application.Current.MainPage = new NavigationPage(new AuthenticationView());
                    }
                    else
                    {
                        // The message depends on the local day: Saturday or Sunday uses the
                        // weekend text, any other day uses the general one.
                        if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                        {
                            if (await ShowExceptionOrErrorMessage(Resources["MsgAppDownWeekEnd"])) { return; }
                        }
                        else
                        {
                            if (await ShowExceptionOrErrorMessage(Resources["MsgAppDown"])) { return; }
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Runs as async void from the constructor and from the language handler. Any exception
        /// thrown inside is caught below and reported through ShowExceptionOrErrorMessage with an
        /// empty message.
        /// </summary>
        private async void Init()
        {
            try
            {
                _loggerService.Info("Start Init Dashboard");

                _prirarexChatService.Init();

                // IsSanteApp picks one of two caption sets. The benefits caption is top-left in
                // one variant and bottom-left in the other.
                BtnDashboardTopLeft = IsSanteApp ? Resources["BtnDashboardTpCard"] : Resources["BtnDashBoardMyBenefits"];
                BtnDashboardTopRight = IsSanteApp ? Resources["BtnDashboardFindDoctor"] : Resources["BtnDashboardFindHospital"];
                BtnDashboardBottomLeft = IsSanteApp ? Resources["BtnDashBoardMyBenefits"] : Resources["BtnDashboardContact"];

                if (Member != null && Member.Person != null)
                {
                    MemberName = Member.Person.FullName;
                    // Reads only the first membership. The number is shown and passed to the chat
                    // service only when it is non-empty.
                    if (!string.IsNullOrEmpty(Member.Memberships[0]?.Details?.InternalMemberId))
                    {
                        MembershipNumber = Resources["LblMembership"] + " " + Member.Memberships[0]?.Details?.InternalMemberId;
                        _prirarexChatService.SetAttributes(Member.Memberships[0]?.Details?.InternalMemberId, Member.Person.LastName, Member.Person.FirstName);
                    }
                }



                // If any cached reimbursement has one of these six state codes, the flag is set to
                // IsSanteApp. If none match, the flag keeps its earlier value.
                if (Constants.Reimbursements?.Any(x => x.State == "R"
                                                       || x.State == "S"
                                                       || x.State == "C"
                                                       || x.State == "V"
                                                       || x.State == "Y"
                                                       || x.State == "B") == true)
                {
                    Constants.IsPendingReimbursement = IsSanteApp;
                    IsPendingReimbursement = IsSanteApp;
                }

                if (Constants.Reimbursements?.Any(x => x.State == "E" || x.State == "P") == true)
                {
                    var beneficiaries = new List<string>();
                    // Gathers the last names of the beneficiaries of every membership. These names
                    // are used to match reimbursements to this member.
                    Member.Memberships.Select(x => x.BeneficiariesList).ToList().ForEach(x => beneficiaries.AddRange(x.Beneficiaries.Select(y => y.LastName)));

                    // Keeps reimbursements that have acts and a value date, orders them newest
                    // first, and takes the first one in state "E" or "P" whose Beneficiary text
                    // contains any collected last name. This is a substring match.
                    var lastReimbursement = Constants.Reimbursements?
                                                .Where(x => x.ActsList?.Acts != null && x.ValueDate.HasValue)
                                                .OrderByDescending(x => x.ValueDate.Value)
                                                .FirstOrDefault(x => beneficiaries.Any(y => x.Beneficiary.Contains(y)) && x.ValueDate.HasValue && (x.State == "E" || x.State == "P"));

                    if (lastReimbursement != null)
                    {
                        LastPaymentDate = Resources["LblLastPaymentDate"] + " " + lastReimbursement.ValueDate.Value.ToString("dd/MM/yyyy");
                        // Sums the acts' payment amounts and formats them with two decimals and a
                        // comma. A currency id of "EUR" in any case becomes "€"; any other id is
                        // shown as given. For example, 12.5 and 7.25 in "eur" give
                        // "19,75<sup><small>€</small></sup>".
                        LastPaymentAmount = lastReimbursement.ActsList.Acts.Sum(x => x.PaymentAmount).ToString("0.00").Replace('.', ',') + "<sup><small>" + (string.IsNullOrEmpty(lastReimbursement.CurrencyId) || lastReimbursement.CurrencyId.ToUpper() != "EUR" ? lastReimbursement.CurrencyId : "€") + "</small></sup>";
                    }
                    else
                    {
                        // A matching state exists, but no reimbursement meets the filters. The
                        // date line shows the no-reimbursement text and the amount is cleared.
                        LastPaymentDate = Resources["LblNoReimbursement"];
                        LastPaymentAmount = string.Empty;
                    }
                }

                //ImageSource 
                ImageHeight = Constants.DeviceWidth > 500 ? 100 : 50;

                TopLeftImageSource = ImageSource.FromFile("benefits.png");
                TopRightImageSource = ImageSource.FromFile("findhospital.png");
                BottomLeftImageSource = ImageSource.FromFile("contact.png");

                _loggerService.Info("End Init Dashboard");
            }
            catch (Exception)
            {
                await ShowExceptionOrErrorMessage(string.Empty);
                return;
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

        public string LastPaymentDate
        {
            get => _lastPaymentDate;
            set
            {
                _lastPaymentDate = value;
                RaisePropertyChanged(nameof(LastPaymentDate));
            }
        }

        public string LastPaymentAmount
        {
            get => _lastPaymentAmount;
            set
            {
                _lastPaymentAmount = value;
                RaisePropertyChanged(nameof(LastPaymentAmount));
            }
        }

        public bool IsPendingReimbursement
        {
            get => _isPendingReimbursement;
            set
            {
                _isPendingReimbursement = value;
                RaisePropertyChanged(nameof(IsPendingReimbursement));
            }
        }

        public ImageSource TopLeftImageSource
        {
            get => _topLeftImageSource;
            set
            {
                _topLeftImageSource = value;
                RaisePropertyChanged(nameof(TopLeftImageSource));
            }
        }

        public ImageSource TopRightImageSource
        {
            get => _topRightImageSource;
            set
            {
                _topRightImageSource = value;
                RaisePropertyChanged(nameof(TopRightImageSource));
            }
        }

        public ImageSource BottomLeftImageSource
        {
            get => _bottomLeftImageSource;
            set
            {
                _bottomLeftImageSource = value;
                RaisePropertyChanged(nameof(BottomLeftImageSource));
            }
        }

    }
}
