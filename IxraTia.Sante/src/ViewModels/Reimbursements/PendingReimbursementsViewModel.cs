/*
 * Lists reimbursements still in progress and lets the member expand one to see its acts or open an
 * act's details. Init filters the shared Constants.Reimbursements by state code, newest value date
 * first, and wraps each one in a group. Expanding a group fills it with its acts. Choosing an act
 * stores it in Constants.SelectedAct with the group's currency and sends the Navigate message that
 * the parent tab model turns into the details view. Busy state is reported through the
 * ReimbursementsIsBusy message.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Wrappers;
using IxraTia.Sante.Views;
using System;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class PendingReimbursementsViewModel : BaseViewModel
    {
        private ObservableCollection<ReimbursementGroupWrapper> _reimbursements;
        private bool _isPendingReimbursement;
        private bool _isNoPendingReimbursement;

        private readonly ObservableCollection<ReimbursementGroupWrapper> _reimbursementList;
        private ICommand _onSelectedCommand;
        private ICommand _onSelectedBeneficiaryCommand;

        public PendingReimbursementsViewModel(INavigation navigation) : base(navigation)
        {
            Init();
        }

        private async void Init() 
        {
            try
            {
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);
                await Task.Delay(TimeSpan.FromSeconds(1));

                Reimbursements = new ObservableCollection<ReimbursementGroupWrapper>();
                // Only the six listed state codes count as pending. If there is no shared list at
                // all, the null-conditional leaves the result null and the page shows its empty
                // state.
                var pendingReimbursements = Constants.Reimbursements
                    ?.Where(x =>
                        x.State == "R" ||
                        x.State == "S" ||
                        x.State == "C" ||
                        x.State == "V" ||
                        x.State == "Y" || 
                        x.State == "B"
                    );

                // Entries are added newest value date first. The Any check also covers the null
                // case.
                if(pendingReimbursements?.Any()==true)
                    pendingReimbursements
                        .OrderByDescending(x => x.ValueDate)
                        .ForEach(x => Reimbursements.Add(new ReimbursementGroupWrapper(x)));

                // Reimbursements was just created, so this is false only when nothing matched. The
                // setter also raises IsNoPendingReimbursement.
                IsPendingReimbursement = Reimbursements?.Any() == true;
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

        public ObservableCollection<ReimbursementGroupWrapper> Reimbursements
        {
            get { return _reimbursements; }
            set
            {
                _reimbursements = value;
                RaisePropertyChanged("Reimbursements");
            }
        }

        public bool IsPendingReimbursement
        {
            get { return _isPendingReimbursement; }
            set
            {
                _isPendingReimbursement = value;
                RaisePropertyChanged("IsPendingReimbursement");
                IsNoPendingReimbursement = !_isPendingReimbursement;
            }
        }

        public bool IsNoPendingReimbursement
        {
            get { return _isNoPendingReimbursement; }
            set
            {
                _isNoPendingReimbursement = value;
                RaisePropertyChanged("IsNoPendingReimbursement");
            }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards, so every binding shares
        /// one instance.
        /// </summary>
        public ICommand OnSelectedCommand => _onSelectedCommand ?? (_onSelectedCommand = new Command(async x => await DoOnSelectedCommand(x)));

        /// <summary>
        /// Toggles a group. Collapsing empties it, and expanding refills it from its act list,
        /// newest date first, with each act wrapped using the group's currency. Because collapsing
        /// clears the group, each expansion rebuilds it instead of adding duplicates.
        /// </summary>
        private async Task DoOnSelectedCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);

                var group = param as ReimbursementGroupWrapper;
                group.IsDetailsVisible = !group.IsDetailsVisible;
                if (!group.IsDetailsVisible)
                    group.Clear();
                else
                {
                    group.ActList.Acts
                        .OrderByDescending(x => x.Date)
                        .ToList()
                        .ForEach(x => group.Add(new ReimbursementWrapper(x, group.ReimbursementCurrencyId)));
                }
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

        public ICommand OnSelectedBeneficiaryCommand => _onSelectedBeneficiaryCommand ?? (_onSelectedBeneficiaryCommand = new Command(async x => await DoOnSelectedBeneficiaryCommand(x)));

        /// <summary>
        /// Hands the chosen act to the details page through Constants.SelectedAct, then sends the
        /// Navigate message with "details", which the parent tab model handles by opening
        /// ReimbursementDetailsView. The details model reads the act and its currency when it is
        /// built, so both are set before the message goes out.
        /// </summary>
        private async Task DoOnSelectedBeneficiaryCommand(object param)
        {
            try
            {
                if (IsBusy)
                    return;
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);

                // First finds the displayed group holding this act. An act in no displayed group
                // throws, and the error handler below reports it.
                Constants.SelectedAct = param as ReimbursementWrapper;
                // The currency is that of the treatment's own claim.
                Constants.SelectedAct.ReimbursementCurrencyId = Reimbursements.First(x => x.Contains(Constants.SelectedAct)).ReimbursementCurrencyId;

                MessagingCenter.Send("Reimbursements", "Navigate", "details");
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
    }
}
