/*
 * Base class for the app's view models. It holds bindable properties that raise change
 * notifications, the commands behind the back, close, menu and navigation buttons, and helpers for
 * error popups and runtime permissions. The constructor reads the logged-in user, the language and
 * feature flags from Constants and Preferences, then builds localized labels, and rebuilds them
 * whenever a "ChangeLanguage" message arrives. The back, close, menu and navigation commands share
 * one pattern: skip when IsBusy, set IsBusy, act, send any exception to
 * SetExceptionAndShowMessage, and clear IsBusy. Most navigation pushes a new NavigationPage onto
 * the Detail of a MasterDetailPage main page.
 */
namespace IxraTia.Sante.ViewModels
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Net.Security;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using IxraTia.Sante.Commons;
    using IxraTia.Sante.DTOs;
    using IxraTia.Sante.Extensions;
    using IxraTia.Sante.Models;
    using IxraTia.Sante.Properties;
    using IxraTia.Sante.Services.DataTransferService;
    using IxraTia.Sante.Services.Interfaces;
    using IxraTia.Sante.Views;
    using IxraTia.Sante.Views.ContactUs;
    using IxraTia.Sante.Views.FAQ;
    using IxraTia.Sante.Views.Geolocalization;
    using IxraTia.Sante.Views.MyAccount;
    using IxraTia.Sante.Views.MyProfile;
    using IxraTia.Sante.Views.Reimbursements;
    using Newtonsoft.Json;
    using Rg.Plugins.Popup.Extensions;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    using Resources = IxraTia.Sante.Properties.SanteResources;

    #endregion

    /// <summary>
    /// Raises property change notifications through RaisePropertyChanged from BaseRaiseEvent. Each
    /// bindable property below stores its value and then raises the event with its own name, so a
    /// renamed property must keep the string in its setter in step.
    /// </summary>
    public class BaseViewModel : BaseRaiseEvent
    {
        /// <summary>
        /// Navigation passed in by the owning page. It is used for popups, for the back fallback
        /// and for pushes when the main page is a plain NavigationPage.
        /// </summary>
        protected INavigation _navigation;

        /// <summary>
        /// Resolved once in the constructor through DependencyService and shared by all derived
        /// view models. SetExceptionAndShowMessage logs every handled command exception through it.
        /// </summary>
        protected readonly ILoggerService _loggerService;

        /// <summary>
        /// Created directly rather than resolved, so each view model instance gets its own handler.
        /// The file service comes from DependencyService, so it is whatever implementation the
        /// platform registered.
        /// </summary>
        protected readonly IDataTransferHandlerService _dataTransferHandlerService;
        protected readonly IFileService _fileService;

        /// <summary>
        /// Filters for FAQ-style questions, sections and answers, rebuilt by SetDynamicLabels on
        /// each language change. Derived view models can apply them to queries so the results match
        /// the current culture.
        /// </summary>
        protected Expression<Func<Question, bool>> _questionfilter;
        protected Expression<Func<Section, bool>> _sectionfilter;
        protected Expression<Func<Answer, bool>> _answerfilter;

        private bool _isBusy;
        private string _title;
        private string _login;
        private bool _isSanteApp;
        private bool _isExpatApp;
        private bool _isUserLogIn;
        private bool _isMenuOpen;
        private UserWrapper _member;
        private string _memberName;
        private string _membershipNumber;
        private string _message;
        private string _btnMenuMyBenefits;
        private string _btnDashboardTopLeft;
        private string _btnMenuFindHospital;
        private string _btnDashboardTopRight;
        private string _btnDashboardBottomLeft;
        /// <summary>
        /// Page height taken when the view model is built. It is 0 if there is no main page yet.
        /// </summary>
        private double _height;
        /// <summary>
        /// Top margin of the header in layout units: 25 by default, and 15 or 30 on Android
        /// depending on the status bar height.
        /// </summary>
        private int _headerTopMargin;
        private bool _isAcceoVisible;
        private bool _isMsxAvailable;

        /// <summary>
        /// Each command is built on first read of its property and cached here, so bindings reuse
        /// one Command instance per view model.
        /// </summary>
        private ICommand _onValidateCommand;
        private ICommand _onBackCommand;
        private ICommand _onCloseCommand;
        private ICommand _onMenuCommand;
        private ICommand _onNavigateCommand;

        /// <summary>
        /// Order matters here. Resources must exist before SetDynamicLabels reads labels from it,
        /// and Constants.CultureInfo must be set before Resources is built, because
        /// LocalizedResources receives the culture.
        /// </summary>
        public BaseViewModel(INavigation navigation)
        {
            // Going through the property also sets IsExpatApp to true and raises change events for
            // both flags.
            this.IsSanteApp = false;

            _navigation = navigation;

            // Services are fetched at construction, so each derived view model has them ready
            // before its own constructor body runs.
            _dataTransferHandlerService = new DataTransferHandlerService();
            _fileService = DependencyService.Get<IFileService>();
            _loggerService = DependencyService.Get<ILoggerService>();

            // Copies the user reference held in Constants at this moment. A later change to
            // Constants.User is not seen until Member is set again.
            this._member = Constants.User;

            this.IsUserLogIn = Constants.IsUserLogIn;

            // Maps the stored "language" preference to a culture code. "FRA" gives "FR", while any
            // other value, including a missing preference (empty string), gives "EN".
            Constants.CultureInfo = (Preferences.Get("language", string.Empty) == "FRA") ? "FR" : "EN";

            this.Resources = new LocalizedResources(typeof(Resources), Constants.CultureInfo);
            SetDynamicLabels();

            // Falls back to 0 when there is no current application or main page, for example while
            // the first page is still being built.
            Height = Application.Current?.MainPage?.Height ?? 0;
            // Example: on Android, a status bar height that parses as 24 gives a margin of 15, and
            // 40 gives 30. If the value does not parse, or on other platforms, the margin stays
            // 25.
            HeaderTopMargin = 25;
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                int statusBarHeight = 0;
                // The height is turned to text and parsed back, so only a value whose text form is
                // a whole number changes the margin.
                if (int.TryParse(Constants.StatusBarHeight.ToString(), out statusBarHeight))
                {
                    HeaderTopMargin = statusBarHeight <= 25 ? 15 : 30;
                }
            }

            // The subscription uses this instance as subscriber, so every view model built keeps
            // receiving "ChangeLanguage" and re-running SetDynamicLabels for the rest of its
            // messaging registration.
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) => { this.SetDynamicLabels(); });
            // Reads IsSanteApp after SetDynamicLabels has run and set it. The visibility also
            // needs a non-empty "acceo" preference, the same value the "acceo" navigation case
            // later opens.
            this.IsAcceoVisible = this.IsSanteApp && !string.IsNullOrEmpty(Preferences.Get("acceo", string.Empty));

            // Feature flag read from preferences, defaulting to false. It decides whether
            // "sendDocument" opens the in-app mailbox view or the email composer.
            IsMsxAvailable = Preferences.Get("msx", false);
        }

        /// <summary>
        /// Localized string lookup indexed by resource key. It is used for labels, popup messages
        /// and titles throughout the class.
        /// </summary>
        public LocalizedResources Resources { get; set; }

        /// <summary>
        /// Re-entrancy guard for the commands. While it is true, a second tap on back, close, menu
        /// or navigate is ignored.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._isBusy;
            }

            set
            {
                this._isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string Login
        {
            get
            {
                return this._login;
            }

            set
            {
                this._login = value;
                RaisePropertyChanged("Login");
            }
        }

        /// <summary>
        /// The setter also writes IsExpatApp as its inverse, so after any assignment the two flags
        /// are always opposite. Set IsSanteApp rather than IsExpatApp to keep them consistent.
        /// </summary>
        public bool IsSanteApp
        {
            get
            {
                return this._isSanteApp;
            }

            set
            {
                this._isSanteApp = value;
                RaisePropertyChanged("IsSanteApp");
                IsExpatApp = !this._isSanteApp;
            }
        }

        public bool IsExpatApp
        {
            get
            {
                return this._isExpatApp;
            }

            set
            {
                this._isExpatApp = value;
                RaisePropertyChanged("IsExpatApp");
            }
        }

        public bool IsUserLogIn
        {
            get
            {
                return this._isUserLogIn;
            }

            set
            {
                this._isUserLogIn = value;
                RaisePropertyChanged("IsUserLogIn");
            }
        }

        public bool IsMenuOpen
        {
            get
            {
                return this._isMenuOpen;
            }

            set
            {
                this._isMenuOpen = value;
                RaisePropertyChanged("IsMenuOpen");
            }
        }

        /// <summary>
        /// Starts as the reference from Constants.User. The TP card navigation cases read its
        /// Memberships to count beneficiaries that hold cards.
        /// </summary>
        public UserWrapper Member
        {
            get
            {
                return this._member;
            }

            set
            {
                this._member = value;
                RaisePropertyChanged("Member");
            }
        }

        public string MemberName
        {
            get
            {
                return this._memberName;
            }

            set
            {
                this._memberName = value;
                RaisePropertyChanged("MemberName");
            }
        }

        public string MembershipNumber
        {
            get
            {
                return this._membershipNumber;
            }

            set
            {
                this._membershipNumber = value;
                RaisePropertyChanged("MembershipNumber");
            }
        }

        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                this._message = value;
                RaisePropertyChanged("Message");
            }
        }

        public string BtnMenuMyBenefits
        {
            get
            {
                return this._btnMenuMyBenefits;
            }

            set
            {
                this._btnMenuMyBenefits = value;
                RaisePropertyChanged("BtnMenuMyBenefits");
            }
        }

        public string BtnDashboardTopLeft
        {
            get
            {
                return this._btnDashboardTopLeft;
            }

            set
            {
                this._btnDashboardTopLeft = value;
                RaisePropertyChanged("BtnDashboardTopLeft");
            }
        }

        public string BtnMenuFindHospital
        {
            get
            {
                return this._btnMenuFindHospital;
            }

            set
            {
                this._btnMenuFindHospital = value;
                RaisePropertyChanged("BtnMenuFindHospital");
            }
        }

        public string BtnDashboardTopRight
        {
            get
            {
                return this._btnDashboardTopRight;
            }

            set
            {
                this._btnDashboardTopRight = value;
                RaisePropertyChanged("BtnDashboardTopRight");
            }
        }

        public string BtnDashboardBottomLeft
        {
            get
            {
                return this._btnDashboardBottomLeft;
            }

            set
            {
                this._btnDashboardBottomLeft = value;
                RaisePropertyChanged("BtnDashboardBottomLeft");
            }
        }

        public double Height
        {
            get
            {
                return this._height;
            }

            set
            {
                this._height = value;
                RaisePropertyChanged("Height");
            }
        }

        /// <summary>
        /// The header layout binds to this. Its value is chosen once in the constructor from the
        /// platform and the status bar height.
        /// </summary>
        public int HeaderTopMargin
        {
            get => this._headerTopMargin;
            set
            {
                this._headerTopMargin = value;
                RaisePropertyChanged("HeaderTopMargin");
            }
        }

        /// <summary>
        /// True only when IsSanteApp is true and an "acceo" preference is stored, as computed in
        /// the constructor.
        /// </summary>
        public bool IsAcceoVisible
        {
            get => this._isAcceoVisible;
            set
            {
                this._isAcceoVisible = value;
                RaisePropertyChanged("IsAcceoVisible");
            }
        }

        public bool IsMsxAvailable
        {
            get => this._isMsxAvailable;
            set
            {
                this._isMsxAvailable = value;
                RaisePropertyChanged("IsMsxAvailable");
            }
        }

        /// <summary>
        /// The lambda awaits the virtual method, so an override in a derived view model is what
        /// runs when the bound control fires.
        /// </summary>
        public ICommand OnValidateCommand
        {
            get
            {
                return this._onValidateCommand ?? (this._onValidateCommand = new Command(async x => { await DoOnValidateCommand(x); }));
            }
        }

        /// <summary>
        /// Does nothing by default. Derived view models override it to supply their own validation
        /// action.
        /// </summary>
        public virtual async Task DoOnValidateCommand(object param)
        {
        }

        public ICommand OnBackCommand
        {
            get
            {
                return this._onBackCommand ?? (this._onBackCommand = new Command(async x => { await DoOnBackCommand(x); }));
            }
        }

        /// <summary>
        /// Pops from the Detail navigation stack when the main page is a MasterDetailPage, and
        /// otherwise from the injected navigation. The finally block clears IsBusy even when the
        /// call was skipped because the flag was already set.
        /// </summary>
        public virtual async Task DoOnBackCommand(object param)
        {
            try
            {
                if (!this.IsBusy)
                {
                    this.IsBusy = true;

                    // In a MasterDetailPage layout the page being shown lives in Detail, so
                    // popping the injected navigation would not reach it.
                    if (Application.Current.MainPage is MasterDetailPage)
                    {
                        await (Application.Current.MainPage as MasterDetailPage).Detail.Navigation.PopAsync();
                    }
                    else
                    {
                        await this._navigation.PopAsync();
                    }
                }
            }
            catch (Exception e)
            {
                // Any error from the pop shows the service-down popup and is logged, and the
                // command does not rethrow.
                await this.SetExceptionAndShowMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand OnCloseCommand
        {
            get
            {
                return this._onCloseCommand ?? (this._onCloseCommand = new Command(async x => { await DoOnCloseCommand(x); }));
            }
        }

        /// <summary>
        /// Queues a non-animated pop of the top popup on the main thread and returns at once. The
        /// finally block therefore clears IsBusy before the queued pop has run.
        /// </summary>
        public virtual async Task DoOnCloseCommand(object param)
        {
            try
            {
                if (!this.IsBusy)
                {
                    this.IsBusy = true;

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // Errors are swallowed inside the queued delegate because it runs
                            // after this method has left its try block, so the outer catch cannot
                            // see them. Closing with no popup open fails quietly.
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false);
                        }
                        catch (Exception) { }
                    });
                }
            }
            catch (Exception e)
            {
                await this.SetExceptionAndShowMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand OnMenuCommand
        {
            get
            {
                return this._onMenuCommand ?? (this._onMenuCommand = new Command(async x => { await DoOnMenuCommand(x); }));
            }
        }

        /// <summary>
        /// Opens the side menu by setting IsPresented on the main MasterDetailPage. Unlike the
        /// other command bodies it is private and cannot be overridden.
        /// </summary>
        private async Task DoOnMenuCommand(object param)
        {
            try
            {
                if (!this.IsBusy)
                {
                    this.IsBusy = true;

                    (Application.Current.MainPage as MasterDetailPage).IsPresented = true;
                }
            }
            catch (Exception e)
            {
                await this.SetExceptionAndShowMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ICommand OnNavigateCommand
        {
            get
            {
                return this._onNavigateCommand ?? (this._onNavigateCommand = new Command(async x => { await DoOnNavigateCommand(x); }));
            }
        }

        /// <summary>
        /// Routes a string key from the bound control to a page, a popup, an external app or the
        /// browser. Most cases only choose targetPage. The shared block after the switch then
        /// closes the menu and pushes that page onto the Detail stack, so a case that leaves
        /// targetPage null just closes the menu.
        /// </summary>
        public virtual async Task DoOnNavigateCommand(object param)
        {
            // Leaves before IsBusy is set, outside the try, so the navigation still running keeps
            // its busy flag.
            if (this.IsBusy)
            {
                return;
            }

            try
            {
                // Resolved on every call. It is used only by the email, password and logout cases.
                var authService = DependencyService.Get<IAuthService>();

                // Cleared before any routing, so the menu flag reads closed even when no page is
                // pushed.
                this.IsMenuOpen = false;
                this.IsBusy = true;
                // Left null by cases that show a popup, launch something else, or see that the
                // requested view is already on screen.
                NavigationPage targetPage = null;

                // A parameter that is not a string becomes null. It then falls to the default
                // case, which does nothing for an empty value.
                string dest = param as string;

                switch (dest)

                {
                    #region Dashboard footer Menus

                    // The dashboard's top-left tile. It opens the benefits view for the expat app;
                    // for the Santé app it follows the same TP card flow as the "tpCard" case.
                    case "dashboardtopleft":
                        if (this.IsSanteApp == false)
                        {
                            targetPage = new NavigationPage(new MesGarantiesView());
                        }
                        else
                        {
                            // When the TP card view is already the current Detail page, nothing is
                            // pushed and the shared block only closes the menu.
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is TPCardView)
                            {
                            }
                            else
                            {
                                // Counts beneficiaries with at least one TP card across all
                                // memberships, counting each full name once. Example: the same
                                // person listed with a card in two memberships counts as 1, so the
                                // single-card branch runs. A null Memberships gives 0.
                                var tpCardNumber = this.Member.Memberships?.SelectMany(x => x.BeneficiariesList.Beneficiaries)
                                    .Where(x => x.CarteTPList?.CarteTPs?.Any() ?? false)
                                    .DistinctBy(x => x.FullName)
                                    .Count() ?? 0;

                                // Several card holders lead to a beneficiary picker, exactly one
                                // opens the card directly, and none shows a "not available" popup.
                                if (tpCardNumber > 1)
                                {
                                    targetPage = new NavigationPage(new TpCardSelectBeneficiaryView());
                                }
                                else if (tpCardNumber == 1)
                                {
                                    // SelectedBeneficiary is the first beneficiary with a card,
                                    // as with the "tpCard" key below.
                                    Constants.SelectedBeneficiary = this.Member.Memberships.SelectMany(x => x.BeneficiariesList.Beneficiaries).First(x => x.CarteTPList?.CarteTPs?.Any() ?? false);
                                    targetPage = new NavigationPage(new TPCardView());
                                }
                                else
                                {
                                    // The popup is shown through the injected navigation and
                                    // targetPage stays null, so no page is pushed.
                                    await this._navigation.PushPopupAsync(new PopupAlertView(this._navigation, this.Resources["MsgTpCardNotAvailable"]));
                                }
                            }
                        }

                        break;
                    // The expat app shows a "coming soon" popup here, while the Santé app opens
                    // the doctor search unless it is already showing.
                    case "dashboardtopright":
                        if (!this.IsSanteApp)
                        {
                            await this._navigation.PushPopupAsync(new PopupAlertView(this._navigation, this.Resources["MsgComingSoon"], this.Resources["TitlePopupInfo"]));
                        }
                        else
                        {
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is FindDoctorView)
                            {
                                // nothing
                            }
                            else
                            {
                                targetPage = new NavigationPage(new FindDoctorView());
                            }
                        }

                        break;
                    // The bottom-left tile opens the benefits view for the Santé app, and the
                    // contact view for the expat app unless it is already current.
                    case "dashboardbottomleft":
                        if (this.IsSanteApp)
                        {
                            targetPage = new NavigationPage(new MesGarantiesView());
                        }
                        else
                        {
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is ContactUsView)
                            {
                            }
                            else
                            {
                                targetPage = new NavigationPage(new ContactUsView());
                            }
                        }

                        break;
                    // Instead of pushing, this replaces the whole main page with a new
                    // MasterDetailPage on the dashboard, which drops the existing Detail stack.
                    // The return skips the shared push block, and finally still clears IsBusy.
                    case "dashboard":
                        if (!(((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is DashboardView))
                        {
                            Application.Current.MainPage = new MasterDetailPage(new DashboardView());
                            return;
                        }

                        break;
                    #endregion

                    #region Override Activity

                    // Skips the push when the account view is already the current Detail page.
                    case "account":
                        if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is MyAccountView)
                        {
                            // nothing
                        }
                        else
                        {
                            targetPage = new NavigationPage(new MyAccountView());
                        }

                        break;
                    // Always pushes a new account view, even if one is showing, and sends a
                    // "Navigate" message carrying "membership" from the "MyAccount" sender. The
                    // message is sent during the switch, before the push that follows it.
                    case "membership":
                        targetPage = new NavigationPage(new MyAccountView());
                        MessagingCenter.Send<string, string>("MyAccount", "Navigate", "membership");
                        break;
                    case "eservices":
                        targetPage = new NavigationPage(new MyAccountView());
                        MessagingCenter.Send<string, string>("MyAccount", "Navigate", "eservices");
                        break;

                    case "reimbursements":
                        if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is ReimbursementsView)
                        {
                            // nothing
                        }
                        else
                        {
                            targetPage = new NavigationPage(new ReimbursementsView());
                        }

                        break;

                    // Same idea as "membership": a new reimbursements view plus a "Navigate"
                    // message with "statements", sent before the push.
                    case "estatements":
                        targetPage = new NavigationPage(new ReimbursementsView());
                        MessagingCenter.Send<string, string>("Reimbursements", "Navigate", "statements");
                        break;

                    case "estatement":
                        targetPage = new NavigationPage(new EStatementView());
                        break;

                    // Same steps as the dashboard's top-left tile. Both cases must be kept in step
                    // when the card selection rules change.
                    case "tpCard":
                        if (this.IsSanteApp == false)
                        {
                            targetPage = new NavigationPage(new MesGarantiesView());
                        }
                        else
                        {
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is TPCardView)
                            {
                            }
                            else
                            {
                                var tpCardNumber = this.Member.Memberships?.SelectMany(x => x.BeneficiariesList.Beneficiaries)
                                    .Where(x => x.CarteTPList?.CarteTPs?.Any() ?? false)
                                    .DistinctBy(x => x.FullName)
                                    .Count() ?? 0;

                                if (tpCardNumber > 1)
                                {
                                    targetPage = new NavigationPage(new TpCardSelectBeneficiaryView());
                                }
                                else if (tpCardNumber == 1)
                                {
                                    Constants.SelectedBeneficiary = this.Member.Memberships.SelectMany(x => x.BeneficiariesList.Beneficiaries).First(x => x.CarteTPList?.CarteTPs?.Any() ?? false);
                                    targetPage = new NavigationPage(new TPCardView());
                                }
                                else
                                {
                                    await this._navigation.PushPopupAsync(new PopupAlertView(this._navigation, this.Resources["MsgTpCardNotAvailable"]));
                                }
                            }
                        }

                        break;

                    // Pushes the card view directly, with no card count and no current-page check.
                    case "tpCardBeneficiary":
                        targetPage = new NavigationPage(new TPCardView());
                        break;

                    case "findDoctor":
                        if (!this.IsSanteApp)
                        {
                            await this._navigation.PushPopupAsync(new PopupAlertView(this._navigation, this.Resources["MsgComingSoon"], this.Resources["TitlePopupInfo"]));
                        }
                        else
                        {
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is FindDoctorView)
                            {
                                // nothing
                            }
                            else
                            {
                                targetPage = new NavigationPage(new FindDoctorView());
                            }
                        }

                        break;

                    // Pushes the partner detail view without checking what is on screen, so
                    // repeated calls stack copies.
                    case "partnerDetails":
                        targetPage = new NavigationPage(new HealthPartnerDetailView());
                        break;

                    // With the mailbox flag on, it opens the in-app mailbox view unless it is
                    // already current. Otherwise it hands off to the platform email composer with
                    // a fixed recipient and an empty subject and body.
                    case "sendDocument":
                        if (this.IsMsxAvailable)
                        {
                            if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is MsxMailboxView)
                            {
                                // nothing
                            }
                            else
                            {
                                targetPage = new NavigationPage(new MsxMailboxView());
                            }
                        }
                        else
                        {
                            var message = new EmailMessage
                            {
                                Subject = string.Empty,
                                Body = string.Empty,
                                To = new List<string> { "claims.office@mailbox.example" },
                            };
                            // Leaves targetPage null, so the shared block only closes the menu
                            // once the composer call returns.
                            await Email.ComposeAsync(message);
                        }

                        break;

                    case "faq":
                        if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is FAQView)
                        {
                            // nothing
                        }
                        else
                        {
                            targetPage = new NavigationPage(new FAQView());
                        }

                        break;

                    case "contact":
                        if (((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is ContactUsView)
                        {
                            // nothing
                        }
                        else
                        {
                            targetPage = new NavigationPage(new ContactUsView());
                        }

                        break;

                    case "useful":
                        // When the main page is a plain NavigationPage, the view is pushed through
                        // the injected navigation, unless it is already showing. Otherwise the main
                        // page is treated as a MasterDetailPage.
                        if (Application.Current.MainPage is NavigationPage && !((Application.Current.MainPage as NavigationPage)?.CurrentPage is UsefulLinksAndNumbersView))
                        {
                            await this._navigation.PushAsync(new UsefulLinksAndNumbersView());
                        }
                        else
                        {
                            if (Application.Current.MainPage is NavigationPage || ((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is UsefulLinksAndNumbersView)
                            {
                                // nothing
                            }
                            else
                            {
                                targetPage = new NavigationPage(new UsefulLinksAndNumbersView());
                            }
                        }

                        break;

                    // Follows the same two-layout rule as "useful", with EmergencyView as the page
                    // checked and pushed.
                    case "emergency":
                        if (Application.Current.MainPage is NavigationPage && !((Application.Current.MainPage as NavigationPage)?.CurrentPage is EmergencyView))
                        {
                            await this._navigation.PushAsync(new EmergencyView());
                        }
                        else
                        {
                            if (Application.Current.MainPage is NavigationPage || ((Application.Current.MainPage as MasterDetailPage).Detail as NavigationPage)?.CurrentPage is EmergencyView)
                            {
                                // nothing
                            }
                            else
                            {
                                targetPage = new NavigationPage(new EmergencyView());
                            }
                        }

                        break;

                    case "mentions":
                        targetPage = new NavigationPage(new MentionsView());
                        break;

                    #endregion

                    // The profile menu, email and password cases below are reached from the
                    // profile area. The email and password changes are handled wholly by the auth
                    // service and push no page here.
                    case "myprofile":
                        targetPage = new NavigationPage(new MyProfileMenuView());
                        break;

                    case "editemail":
                        await authService.ChangeEmail();
                        break;

                    case "editpassword":
                        await authService.ChangePassword();
                        break;
                    case "editlanguage":
                        targetPage = new NavigationPage(new EditLanguageView());
                        break;

                    // Does nothing without a stored "acceo" address. Otherwise it needs both
                    // camera and microphone permission before opening that address with the system
                    // launcher.
                    case "acceo":
                        if (string.IsNullOrEmpty(Preferences.Get("acceo", string.Empty)))
                        {
                            break;
                        }

                        var hasPermission = await this.AskPermissionsForCameraAndMicro();

                        if (!hasPermission)
                        {
                            // The app name replaces "#" in the localized message, "Santé" or
                            // "Expat" according to IsSanteApp.
                            await this.ShowExceptionOrErrorMessage(this.Resources["MsgAcceoPermission"].Replace("#", this.IsSanteApp ? "Santé" : "Expat"));
                            // Returning here skips the shared block, so the menu is not closed by
                            // this method; finally still clears IsBusy.
                            return;
                        }

                        await Launcher.OpenAsync(Preferences.Get("acceo", string.Empty));
                        break;

                    // Only a successful logout replaces the main page with the sign-in screen
                    // inside a plain NavigationPage, which drops the master-detail layout and its
                    // stack.
                    case "logout":
                        bool hasDisconnected = await authService.LogoutAsync();
                        if (hasDisconnected)
                        {
                            Application.Current.MainPage = new NavigationPage(new AuthenticationView());
                        }

                        break;
                    default:
                        var url = param as string;
                        if (!string.IsNullOrEmpty(url))
                        {
                            string link = string.Empty;
                            if (url.Contains("https://"))
                            {
                                link = "https://" + url.Replace("https://", "");
                            }
                            else
                            {
                                link = "http://" + url.Replace("http://", "");
                            }

                            // Opens in the system browser with the title hidden and fixed toolbar
                            // and control colours. Nothing is pushed in the app.
                            await Browser.OpenAsync(link, new BrowserLaunchOptions
                            {
                                LaunchMode = BrowserLaunchMode.SystemPreferred,
                                TitleMode = BrowserTitleMode.Hide,
                                PreferredToolbarColor = Color.White,
                                PreferredControlColor = Color.FromHex("#333333")
                            });
                        }

                        break;
                }

                // The shared tail of the switch. It closes the side menu, hides the page's own
                // navigation bar and pushes onto the Detail stack, then forces left-to-right flow
                // on Detail. It relies on the main page being a MasterDetailPage whenever a case
                // sets targetPage.
                if (targetPage != null)
                {
                    (Application.Current.MainPage as MasterDetailPage).IsPresented = false;
                    // The navigation bar is hidden on the NavigationPage wrapper, so only the bar
                    // of the Detail navigation stays on screen.
                    NavigationPage.SetHasNavigationBar(targetPage, false);
                    await(Application.Current.MainPage as MasterDetailPage).Detail.Navigation.PushAsync(targetPage);
                    (Application.Current.MainPage as MasterDetailPage).Detail.FlowDirection = FlowDirection.LeftToRight;
                }
                else
                {
                    // With nothing to push, the menu is still closed, but only when the main page
                    // is a MasterDetailPage, since the "useful" and "emergency" cases can run
                    // under a plain NavigationPage.
                    if (Application.Current.MainPage is MasterDetailPage)
                    {
                        (Application.Current.MainPage as MasterDetailPage).IsPresented = false;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors from any case, including a failed cast of the main page, end in the
                // service-down popup and a log entry.
                await this.SetExceptionAndShowMessage(e);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs from the constructor and on every "ChangeLanguage" message. It resets IsSanteApp to
        /// false, rebuilds the culture filters, and picks the menu labels from the flag.
        /// </summary>
        private void SetDynamicLabels()
        {
            // Through the property setter this also sets IsExpatApp to true and raises both change
            // events, so every language change ends with IsSanteApp false.
            this.IsSanteApp = false;

            // The culture is read inside the expression each time the filter is evaluated, not
            // when it is built. Questions and sections must also have IsSante false; answers are
            // matched on culture alone.
            this._questionfilter = x => x.IsSante == false && x.CultureInfo == (Constants.CultureInfo == "EN" ? "EN" : "FR");
            this._sectionfilter = x => x.IsSante == false && x.CultureInfo == (Constants.CultureInfo == "EN" ? "EN" : "FR");
            this._answerfilter = x => x.CultureInfo == (Constants.CultureInfo == "EN" ? "EN" : "FR");

            // With IsSanteApp false from the line above, these ternaries choose the benefits and
            // hospital labels.
            this.BtnMenuMyBenefits = this.IsSanteApp ? this.Resources["BtnMenuTPCard"] : this.Resources["BtnMenuMyBenefits"];

            this.BtnMenuFindHospital = this.IsSanteApp ? this.Resources["BtnMenuFindDoctor"] : this.Resources["BtnMenuFindHospital"];
        }

        /// <summary>
        /// Shows the given message in an alert popup and returns true. With a null or empty message
        /// it shows the generic app-down message and returns false. In both cases it clears the
        /// stored exception and status afterwards.
        /// </summary>
        protected async Task<bool> ShowExceptionOrErrorMessage(string message = "")
        {
            bool result = false;
            if (!string.IsNullOrEmpty(message))
            {
                await _navigation.PushPopupAsync(new PopupAlertView(_navigation, message));
                result = true;
            }
            else
            {
                await _navigation.PushPopupAsync(new PopupAlertView(this._navigation, Resources["MsgAppDown"]));
                result = false;
            }

            // Cleared after the popup is pushed, so the error state in Constants lasts only as
            // long as the popup call.
            Constants.Exception = null;
            Constants.Status = null;
            return result;
        }

        /// <summary>
        /// Stores the exception and its message in Constants, shows the service-down popup, and
        /// then logs. ShowExceptionOrErrorMessage clears the stored values before the log call
        /// runs, so the log gets the exception from the parameter and not from Constants.
        /// </summary>
        protected async Task SetExceptionAndShowMessage(Exception e)
        {
            Constants.Exception = e;
            Constants.Status = new Statut { Message = e.Message };
            await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
            _loggerService.Error(null, e);
        }

        /// <summary>
        /// Checks each permission first and asks only when it is not granted. A refusal of the
        /// camera returns false before the microphone is asked, so the user is never asked for the
        /// microphone after refusing the camera.
        /// </summary>
        protected async Task<bool> AskPermissionsForCameraAndMicro()
        {
            var cameraPermissionStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            if (cameraPermissionStatus != PermissionStatus.Granted)
            {
                cameraPermissionStatus = await Permissions.RequestAsync<Permissions.Camera>();
                if (cameraPermissionStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            // Reached only once camera permission is granted. The result is true only when both
            // are granted.
            var microPermissionStatus = await Permissions.CheckStatusAsync<Permissions.Microphone>();
            if (microPermissionStatus != PermissionStatus.Granted)
            {
                microPermissionStatus = await Permissions.RequestAsync<Permissions.Microphone>();
                if (microPermissionStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same check-then-ask order as the camera helper, for read and then write access to
        /// storage. The first refusal ends the method with false.
        /// </summary>
        protected async Task<bool> AskPermissionsForStorage()
        {
            var storagePermissionReadStatus = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (storagePermissionReadStatus != PermissionStatus.Granted)
            {
                storagePermissionReadStatus = await Permissions.RequestAsync<Permissions.StorageRead>();
                if (storagePermissionReadStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            var storagePermissionWriteStatus = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            if (storagePermissionWriteStatus != PermissionStatus.Granted)
            {
                storagePermissionWriteStatus = await Permissions.RequestAsync<Permissions.StorageWrite>();
                if (storagePermissionWriteStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks for the camera and then photo library access in turn, stopping with false at the
        /// first one not granted, and returns true only when both are granted.
        /// </summary>
        protected async Task<bool> AskPermissionsForCameraAndGallery()
        {
            var cameraPermissionStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
            if (cameraPermissionStatus != PermissionStatus.Granted)
            {
                cameraPermissionStatus = await Permissions.RequestAsync<Permissions.Camera>();
                if (cameraPermissionStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            var galleryPermissionStatus = await Permissions.CheckStatusAsync<Permissions.Photos>();
            if (galleryPermissionStatus != PermissionStatus.Granted)
            {
                galleryPermissionStatus = await Permissions.RequestAsync<Permissions.Photos>();
                if (galleryPermissionStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
