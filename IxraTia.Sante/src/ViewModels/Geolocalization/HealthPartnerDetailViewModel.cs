/*
 * Shows the details of one health partner taken from Constants.Partner and offers actions on it:
 * show it on the map, drive there, call it and mail it. Init first fills the bindable labels from
 * the partner already held. When more details are available, it fetches them and rebuilds the
 * labels from Constants.Partner again. SetDynamicLabels turns partner data into display strings in
 * the current language, including an HTML opening-hours text in which GetDay marks today's lines
 * through the shared _isToday field. Each command checks and sets IsBusy, so a second tap is
 * ignored while an action runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Wrappers;
using Plugin.Geolocator;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Geolocalization
{
    public class HealthPartnerDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// GetDay sets this as a side effect, and the schedule loop reads it right after, so it
        /// always describes the day most recently passed to GetDay.
        /// </summary>
        public bool _isToday;

        #region Attributs

        private GeolocalizationWrapper _partner;
        private string _email;
        private string _schedule;
        private string _isMobilityAccess;
        private string _IsChildSpace;
        private string _isEyeExam;
        private string _isLowVision;
        private string _isParkingFree;
        private string _glassesCount;
        private string _qualifications;
        private bool _isOptic;

        #endregion

        #region Constructeur

        /// <summary>
        /// Init runs synchronously up to its first await, so labels from the held partner exist
        /// before the ChangeLanguage subscription; the detail fetch finishes later.
        /// </summary>
        public HealthPartnerDetailViewModel(INavigation navigation) : base(navigation)
        {
            Init();

            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                SetDynamicLabels();
            });
        }

        private async void Init()
        {
            try
            {
                IsBusy = true;

                // If Constants.Partner is null, the IsDetailsAvailable check below throws and the
                // catch shows the error.
                Partner = Constants.Partner;

                SetDynamicLabels();

                if (Constants.Partner.IsDetailsAvailable)
                {
                    var result = await _dataTransferHandlerService.GetGeolocalizationDetailsAsync();

                    // An expired session ends Init without a message, leaving the first labels in
                    // place and Email unset; finally still clears IsBusy.
                    if (Constants.IsExpiredSession) return;

                    if (result == null)
                    {
                        // When ShowExceptionOrErrorMessage returns false, Init goes on and
                        // rebuilds the labels from whatever Constants.Partner holds.
                        if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                            return;
                    }

                    // Partner is read from Constants again, not from the result, so the detail
                    // call is expected to update Constants.Partner. Labels are rebuilt from the
                    // fetched details.
                    Partner = Constants.Partner;
                    SetDynamicLabels();

                }
                // Email stays null when the partner, its contact or the mail is missing.
                Email = Partner?.Partner?.Contact?.Mail;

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

        public GeolocalizationWrapper Partner
        {
            get => _partner;
            set
            {
                _partner = value;
                RaisePropertyChanged("Partner");
            }
        }

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged("Email");
            }
        }

        public string Schedule
        {
            get => _schedule;
            set
            {
                _schedule = value;
                RaisePropertyChanged("Schedule");
            }
        }

        public string IsMobilityAccess
        {
            get => _isMobilityAccess;
            set
            {
                _isMobilityAccess = value;
                RaisePropertyChanged("IsMobilityAccess");
            }
        }

        public string IsChildSpace
        {
            get => _IsChildSpace;
            set
            {
                _IsChildSpace = value;
                RaisePropertyChanged("IsChildSpace");
            }
        }

        public string IsEyeExam
        {
            get => _isEyeExam;
            set
            {
                _isEyeExam = value;
                RaisePropertyChanged("IsEyeExam");
            }
        }

        public string IsLowVisions
        {
            get => _isLowVision;
            set
            {
                _isLowVision = value;
                RaisePropertyChanged("IsLowVisions");
            }
        }

        public string IsParkingFree
        {
            get => _isParkingFree;
            set
            {
                _isParkingFree = value;
                RaisePropertyChanged("IsParkingFree");
            }
        }

        public string GlassesCount
        {
            get => _glassesCount;
            set
            {
                _glassesCount = value;
                RaisePropertyChanged("GlassesCount");
            }
        }

        public string Qualifications
        {
            get => _qualifications;
            set
            {
                _qualifications = value;
                RaisePropertyChanged("Qualifications");
            }
        }

        public bool IsOptic
        {
            get => _isOptic;
            set
            {
                _isOptic = value;
                RaisePropertyChanged("IsOptic");
            }
        }

        #endregion

        #region Commandes (gestion des evenements)

        private ICommand _onLocalizeCommand;
        public ICommand OnLocalizeCommand
        {
            get
            {
                return _onLocalizeCommand ?? (_onLocalizeCommand = new Command(async param => await DoOnLocalizeCommand(
                   param)));
            }
        }

        /// <summary>
        /// The detail page is popped from the MasterDetailPage's Detail stack first, and the
        /// ShowOnMap message goes out only after the pop completes. If the main page is not a
        /// MasterDetailPage, the cast yields null and the catch shows the exception.
        /// </summary>
        private async Task DoOnLocalizeCommand(object param)
        {
            try
            {
                if (IsBusy) return;

                IsBusy = true;

                await (Application.Current.MainPage as MasterDetailPage).Detail.Navigation.PopAsync();

                MessagingCenter.Send("ShowOnMap", "Partner");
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

        private ICommand _ondriveCommand;
        public ICommand OnDriveCommand
        {
            get
            {
                return _ondriveCommand ?? (_ondriveCommand = new Command(async param => await DoOnDriveCommand(
                   param)));
            }
        }

        private async Task DoOnDriveCommand(object param)
        {
            try
            {
                if (IsBusy) return;

                IsBusy = true;

                // The partner is sent as the argument, with sender "Navigate" and message "To";
                // the route itself is left to whatever subscribes to that message.
                MessagingCenter.Send("Navigate", "To", Partner);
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

        private ICommand _onCallCommand;
        public ICommand OnCallCommand
        {
            get
            {
                return _onCallCommand ?? (_onCallCommand = new Command(async param => await DoOnCallCommand(
                   param)));
            }
        }

        private async Task DoOnCallCommand(object param)
        {
            try
            {
                if (IsBusy) return;

                IsBusy = true;

                // A missing partner or phone, or a device without a dialer, raises an exception
                // that the catch shows as an error.
                PhoneDialer.Open(Partner.Partner.FormattedPhone);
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

        private ICommand _onMailCommand;
        public ICommand OnMailCommand
        {
            get
            {
                return _onMailCommand ?? (_onMailCommand = new Command(async param => await DoOnMailCommand(
                   param)));
            }
        }

        private async Task DoOnMailCommand(object param)
        {
            try
            {
                if (IsBusy) return;

                IsBusy = true;

                // The draft has an empty subject and body, with the partner's mail as the only
                // recipient; ComposeAsync opens the device mail composer.
                var message = new EmailMessage
                {
                    Subject = string.Empty,
                    Body = string.Empty,
                    To = new List<string> { Partner.Partner.Contact.Mail }
                };

                await Xamarin.Essentials.Email.ComposeAsync(message);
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

        #region Autres méthodes

        /// <summary>
        /// Each call fills the labels again from Partner, so it serves both Init and language
        /// changes. Schedule is cleared first, but the yes/no labels are set only when their source
        /// value is present, so a value missing from new data keeps its previous text.
        /// </summary>
        private void SetDynamicLabels()
        {
            Title = IsSanteApp ? Resources["BtnMenuFindDoctor"] : Resources["BtnMenuFindHospital"];

            Schedule = string.Empty;
            if (Partner?.Partner?.Schedule?.Times?.Times?.Any() == true)
                Partner.Partner.Schedule.Times.Times.ForEach(x =>
                {
                    var dayLabel = GetDay(x.Day);
                    // Each entry adds a day line (label plus " :") and an hours line; the hours
                    // line holds the closed label when both times are blank. In the times ":"
                    // becomes "h" and "-" becomes "à ", and " - " joins the two ranges only when a
                    // second range exists. Example: on a Monday, Day "2", FirstTime "09:00-12:00"
                    // and SecondTime "14:00-18:00" give "<b>" + Monday label + "
                    // :</b><br/><b>09h00à 12h00 - 14h00à 18h00</b><br/>".
                    Schedule += (_isToday ? "<b>" : "") + dayLabel + " :" + (_isToday ? "</b>" : "") + "<br/>" + ((string.IsNullOrWhiteSpace(x.FirstTime) && string.IsNullOrWhiteSpace(x.SecondTime)) ? Resources["LblClose"] : "") + (_isToday ? "<b>" : "") + x.FirstTime?.Replace(":", "h").Replace("-", "à ") + (string.IsNullOrWhiteSpace(x.SecondTime) ? "" : " - ") + x.SecondTime?.Replace(":", "h").Replace("-", "à ") + (_isToday ? "</b>" : "") + "<br/>";
                });

            // A nullable flag: null leaves the label untouched, true gives the yes label and false
            // gives the no label.
            if (Partner?.Partner?.IsMobilityAccess != null)
                IsMobilityAccess = Partner.Partner.IsMobilityAccess == true ? Resources["LblYes"] : Resources["LblNo"];

            if (Partner?.Partner?.IsChildSpace != null)
                IsChildSpace = Partner.Partner.IsChildSpace == true ? Resources["LblYes"] : Resources["LblNo"];

            // The optic labels, and IsParkingFree with them, are set only for partners with optic
            // data; IsOptic is only ever set to true here and never back to false.
            if (Partner?.Partner?.Optic != null)
            {
                IsEyeExam = Partner?.Partner?.Optic?.IsEyeExam == true ? Resources["LblYes"] : Resources["LblNo"];

                IsLowVisions = Partner?.Partner?.Optic?.IsLowVisionCompatible == true ? Resources["LblYes"] : Resources["LblNo"];

                IsParkingFree = Partner?.Partner?.IsParkingFree == true ? Resources["LblYes"] : Resources["LblNo"];

                // A count of 2 gives "2 " followed by the glasses label; a count of 0 or 1, or no
                // count, gives an empty string.
                GlassesCount = Partner?.Partner?.Optic?.GlassesCount > 1 ? string.Format("{0} {1}", Partner.Partner.Optic.GlassesCount, Resources["LblGlassesCount"]) : string.Empty;

                IsOptic = true;
            }
        }

        private string GetDay(string day)
        {
            // DayOfWeek counts Sunday as 0, so adding 1 maps Sunday to 1 and Saturday to 7, the
            // same numbering as the day codes below. Example: on a Wednesday (3) today is 4, so
            // only the entry with Day "4" is marked as today.
            var today = (int) DateTime.Today.DayOfWeek + 1;
            if (today == 8) today = 1;

            _isToday = (day == today.ToString());

            switch (day)
            {
                case "1": return Resources["LblSunday"];
                case "2": return Resources["LblMonday"];
                case "3": return Resources["LblTuesday"];
                case "4": return Resources["LblWesdenay"];
                case "5": return Resources["LblThursday"];
                case "6": return Resources["LblFriday"];
                case "7": return Resources["LblSaturday"];
                // An unknown code gives an empty label; _isToday has still been set above.
                default: return string.Empty;
            }
        }

        #endregion
    }
}
