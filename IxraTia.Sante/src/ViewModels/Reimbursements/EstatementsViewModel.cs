/*
 * Lets the member pick a month and year and fetch the matching e-statement. Init builds month
 * names in the current culture and the last three years, and preselects last month.
 * DoOnValidateCommand checks connectivity, then runs IsPeriodValid, which also stores the parsed
 * date, then asks the transfer service for that period. On success it puts the chosen month and
 * year into Constants for the statement view and navigates there. Busy state goes to the parent
 * tabs through the ReimbursementsIsBusy message.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Views;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class EstatementsViewModel : BaseViewModel
    {
        /// <summary>
        /// IsPeriodValid sets this, and DoOnValidateCommand reads its two-digit month only after
        /// that check passes.
        /// </summary>
        private DateTime _selectedDate;
        private bool _isEstatementsAvailable;
        private bool _isEstatementsNotAvailable;
        private ObservableCollection<string> _months;
        private string _selectedMonth;
        private ObservableCollection<string> _years;
        private string _selectedYear;

        public EstatementsViewModel(INavigation navigation) : base(navigation)
        {
            Init();
        }

        private async void Init() 
        {
            try
            {
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);
                // Statements are offered only when the member's indicator equals exactly "O". Any
                // other value, including null, makes the setter raise the not-available flag
                // instead.
                IsEstatementsAvailable = Member.Person.Dematerialisation.Indicateur == "O";
                Months = new ObservableCollection<string>();

                // The month names come from the twelve months of the current year in the current
                // culture, which is the same culture ParseExact uses in IsPeriodValid.
                var date = new DateTime(DateTime.Now.Year, 1, 1);
                for (int i = 0; i != 12; i++)
                    Months.Add(date.AddMonths(i).ToString("MMMM").CamelCase());
                // Preselects last month. In January this picks December's name, and the year
                // selection below likewise picks the previous year.
                SelectedMonth = Months.First(x => DateTime.Now.AddMonths(-1).ToString("MMMM").CamelCase() == x);

                // Offers the current year and the two before it, oldest first. With current year Y
                // the list is Y-2, Y-1, Y.
                Years = new ObservableCollection<string>();
                Years.Add(DateTime.Now.AddYears(-2).Year.ToString());
                Years.Add(DateTime.Now.AddYears(-1).Year.ToString());
                Years.Add(DateTime.Now.Year.ToString());
                SelectedYear = Years.First(x => DateTime.Now.AddMonths(-1).Year.ToString() == x);
            }
            catch (Exception ex) 
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(ex: ex);
            }
            finally
            {
                MessagingCenter.Send("ReimbursementsIsBusy", "", false);
            }
        }

        /// <summary>
        /// Setting this also sets IsEstatementsNotAvailable to the opposite value.
        /// </summary>
        public bool IsEstatementsAvailable 
        {
            get { return _isEstatementsAvailable; }
            set
            {
                _isEstatementsAvailable = value;
                RaisePropertyChanged("IsEstatementsAvailable");
                IsEstatementsNotAvailable = !_isEstatementsAvailable;
            }
        }

        public bool IsEstatementsNotAvailable
        {
            get { return _isEstatementsNotAvailable; }
            set
            {
                _isEstatementsNotAvailable = value;
                RaisePropertyChanged("IsEstatementsNotAvailable");
            }
        }

        public ObservableCollection<string> Months 
        {
            get { return _months; } 
            set
            {
                _months = value;
                RaisePropertyChanged("Months");
            }
        }

        public string SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                _selectedMonth = value;
                RaisePropertyChanged("SelectedMonth");
            }
        }

        public ObservableCollection<string> Years 
        {
            get { return _years; }
            set
            {
                _years = value;
                RaisePropertyChanged("Years");
            }
        }

        public string SelectedYear
        {
            get { return _selectedYear; }
            set
            {
                _selectedYear = value;
                RaisePropertyChanged("SelectedYear");
            }
        }

        public override async Task DoOnValidateCommand(object param) 
        {
            try
            {
                if (IsBusy)
                    return;
                // The finally block clears this busy flag on every exit, including each early
                // return below.
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgInternetNotAvailable"]));
                    return;
                }
                if (!await IsPeriodValid())
                    return;
                // The month is taken from the parsed date as two digits, for example 03, while the
                // year is passed as the selected text.
                var result = await _dataTransferHandlerService.GetEStatementAsync(_selectedDate.ToString("MM"), SelectedYear);
                // When the call leaves the session flagged as expired, nothing more is shown here.
                if (Constants.IsExpiredSession)
                    return;
                if (!result.HasValue)
                {
                    if (await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]))
                        return;
                }
                // A false result means the service answered but has no statement for that period.
                // Status is cleared so no earlier error text remains.
                if (!result.Value)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgEstatementsNoStatement"]));
                    Constants.Status = null;
                    return;
                }
                // The statement view builds its title from these two values, so they must be set
                // before navigating.
                Constants.StatementMonth = SelectedMonth;
                Constants.StatementYear = SelectedYear;
                MessagingCenter.Send("ReimbursementsIsBusy", "", false);
                OnNavigateCommand.Execute("estatement");
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(ex: ex);
            }
            finally
            {
                MessagingCenter.Send("ReimbursementsIsBusy", "", false);
            }
        }

        /// <summary>
        /// Parses the selected month and year into the first day of that month, stores it in
        /// _selectedDate and accepts it only within a window. Example: if today is in March of year
        /// Y, the lower bound is 1 February of Y-2 and the upper bound is 1 April of Y, so February
        /// Y-2 through March Y pass. Out-of-range choices show the matching alert and return false.
        /// A parse failure is reported and also returns false.
        /// </summary>
        private async Task<bool> IsPeriodValid()
        {
            try
            {
                _selectedDate = DateTime.ParseExact(string.Concat("01/", SelectedMonth, "/", SelectedYear), "dd/MMMM/yyyy", null);
                // The bounds are written day first, so they are read with a day-first culture
                // whatever the device's language.
                var periodeMaxPast = DateTime.Parse("01/" + DateTime.Today.AddMonths(-1).Month + "/" + DateTime.Today.AddYears(-2).Year, CultureInfo.GetCultureInfo("fr-FR"));
                // This is the first day of next month, and the check is >=, so the current month
                // is still accepted.
                var periodeMaxFuture = DateTime.Parse(DateTime.Today.AddMonths(1).ToString("01/MM/yyyy"), CultureInfo.GetCultureInfo("fr-FR"));
                if (_selectedDate < periodeMaxPast)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgEstatementsMin"]));
                    return false;
                }
                else if (_selectedDate >= periodeMaxFuture)
                {
                    await _navigation.PushPopupAsync(new PopupAlertView(_navigation, Resources["MsgEstatementsMax"]));
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(ex: ex);
                return false;
            }
        }
    }
}
