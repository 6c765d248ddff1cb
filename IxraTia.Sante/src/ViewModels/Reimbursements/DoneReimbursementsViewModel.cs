/*
 * Builds the list of finished payments for a reimbursements screen and handles three commands:
 * expanding a payment into its acts, switching third-party payments in or out, and opening one
 * act's details. Init fills _reimbursementList once with every matching payment. Reimbursements is
 * then either that list or a copy without third-party groups, and IsDoneReimbursementAvailable is
 * recomputed after each change. Every step sends the same busy key with true before its work and
 * with false in a finally block. Failures are reported through the shared Constants status fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.ViewModels.Wrappers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class DoneReimbursementsViewModel : BaseViewModel
    {
        /// <summary>
        /// Init is async void, so the constructor returns at Init's first await. Reimbursements
        /// stays null until the rest of Init runs about a second later.
        /// </summary>
        public DoneReimbursementsViewModel(INavigation navigation) : base(navigation)
        {
            Init();
        }

        private async void Init()
        {
            try
            {
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", true);
                await Task.Delay(TimeSpan.FromSeconds(1));
                _reimbursementList = new ObservableCollection<ReimbursementGroupWrapper>();
                // Keeps payments that have a value date and a state of E or P. A null
                // Constants.Reimbursements leaves the list empty and Reimbursements null, so
                // IsNoReimbursement ends up true.
                var doneReimbursements = Constants.Reimbursements?.Where(r => r.ValueDate.HasValue && (r.State == "E" || r.State == "P"));
                // Payments are ordered newest value date first. Each becomes one group header, and
                // its act rows are added only when it is expanded.
                if (doneReimbursements?.Any() == true) doneReimbursements.OrderByDescending(x => x.ValueDate).ForEach(x => _reimbursementList.Add(new ReimbursementGroupWrapper(x)));
                // The screen starts with third-party groups hidden, which matches IsWithThird's
                // initial false. If every group is third-party, Reimbursements keeps its previous
                // value.
                if (_reimbursementList?.Any(x => !x.IsThird) == true) Reimbursements = new ObservableCollection<ReimbursementGroupWrapper>(_reimbursementList.Where(x => !x.IsThird));
                IsDoneReimbursementAvailable = Reimbursements?.Any() == true;
            }
            catch (Exception e)
            {
                // Every catch in this class does the same: it records the exception and its
                // message in Constants, shows the service-down message, then logs.
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", false);
            }
        }

        /// <summary>
        /// Holds every finished payment, third-party ones included. DoOnThirdCommand switches
        /// between this list and a filtered copy of it.
        /// </summary>
        private ObservableCollection<ReimbursementGroupWrapper> _reimbursementList;

        private ObservableCollection<ReimbursementGroupWrapper> _reimbursements;
        public ObservableCollection<ReimbursementGroupWrapper> Reimbursements
        {
            get => _reimbursements;
            set
            {
                _reimbursements = value;
                RaisePropertyChanged("Reimbursements");
            }
        }

        private bool _isDoneReimbursementAvailable;
        /// <summary>
        /// Setting this also sets IsNoReimbursement to the opposite value, so after any set here
        /// the two flags differ.
        /// </summary>
        public bool IsDoneReimbursementAvailable
        {
            get => _isDoneReimbursementAvailable;
            set
            {
                _isDoneReimbursementAvailable = value;
                RaisePropertyChanged("IsDoneReimbursementAvailable");
                IsNoReimbursement = !_isDoneReimbursementAvailable;
            }
        }

        private bool _isNoReimbursement;
        public bool IsNoReimbursement
        {
            get => _isNoReimbursement;
            set
            {
                _isNoReimbursement = value;
                RaisePropertyChanged("IsNoReimbursement");
            }
        }

        private bool _isWithThird;
        /// <summary>
        /// Setting this runs OnThirdCommand at once, so the shown list follows the toggle unless
        /// IsBusy is set.
        /// </summary>
        public bool IsWithThird
        {
            get => _isWithThird;
            set
            {
                _isWithThird = value;
                RaisePropertyChanged("IsWithThird");
                OnThirdCommand.Execute(null);
            }
        }

        private ICommand _onSelectedCommand;
        /// <summary>
        /// The command is created on first read and reused afterwards. Its parameter is the tapped
        /// group.
        /// </summary>
        public ICommand OnSelectedCommand => _onSelectedCommand ?? (_onSelectedCommand = new Command(async x => { await DoOnSelectedCommand(x); }));

        private async Task DoOnSelectedCommand(object param)
        {
            try
            { 
                // Taps are ignored while IsBusy is set.
                if (IsBusy) return;
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", true);
                // A parameter that is not a ReimbursementGroupWrapper leaves group null, and the
                // next line throws into the catch.
                ReimbursementGroupWrapper group = (param as ReimbursementGroupWrapper);
                group.IsDetailsVisible = !group.IsDetailsVisible;
                // Collapsing empties the group, so the next expansion rebuilds its rows without
                // duplicates.
                if (!group.IsDetailsVisible) group.Clear();
                else
                {
                    // Adds one row per act, newest act date first. Each row carries the group's
                    // currency, so its amount shows the same symbol as the header.
                    group.ActList.Acts.OrderByDescending(x => x.Date).ToList().ForEach(x => group.Add(new ReimbursementWrapper(x, group.ReimbursementCurrencyId)));
                }
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", false);
            }
        }

        private ICommand _onThirdCommand;
        public ICommand OnThirdCommand => _onThirdCommand ?? (_onThirdCommand = new Command(async x => { await DoOnThirdCommand(x); }));

        private async Task DoOnThirdCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", true);
                // Switching on only happens when there are third-party payments to add; otherwise
                // the current list is kept. Switching off always leaves the other payments.
                if (IsWithThird && _reimbursementList?.Any(x => x.IsThird) == true) Reimbursements = _reimbursementList;
                else if (!IsWithThird && _reimbursementList != null) Reimbursements = new ObservableCollection<ReimbursementGroupWrapper>(_reimbursementList.Where(x => !x.IsThird));
                // This is recomputed after either branch, and also when neither branch applies,
                // such as when the list is null.
                IsDoneReimbursementAvailable = Reimbursements?.Any() == true;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", false);
            }
        }


        private ICommand _onSelectedBeneficiaryCommand;
        /// <summary>
        /// The parameter is the tapped act row.
        /// </summary>
        public ICommand OnSelectedBeneficiaryCommand => _onSelectedBeneficiaryCommand ?? (_onSelectedBeneficiaryCommand = new Command(async x => { await DoOnSelectedBeneficiaryCommand(x); }));

        private async Task DoOnSelectedBeneficiaryCommand(object param)
        {
            try
            {
                if (IsBusy) return;
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", true);
                Constants.SelectedAct = param as ReimbursementWrapper;
                // param must be a ReimbursementWrapper; anything else leaves SelectedAct null and
                // this line throws into the catch below. The currency is that of the act's payment.
                Constants.SelectedAct.ReimbursementCurrencyId = _reimbursementList.First(x => x.Contains(Constants.SelectedAct)).ReimbursementCurrencyId;
                // Asks the listening page to navigate to the details view. The act itself travels
                // through Constants.SelectedAct, not through the message.
                MessagingCenter.Send(nameof(Constants.Reimbursements), "Navigate", "details");
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Models.Statut { Message = e.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(null, e);
            }
            finally
            {
                MessagingCenter.Send(nameof(Constants.Reimbursements) + nameof(IsBusy), "", false);
            }
        }
    }
}
