/*
 * Hosts the reimbursements screen as three tabs (done, pending and e-statements) plus a details
 * view reached from a tab. A Navigate message selects what to show. A ReimbursementsIsBusy message
 * toggles IsTabsBusy, which blocks tab changes. IsPendingNavigation remembers whether details were
 * opened from the pending tab, so the highlight and the back action return there.
 */
using System;
using Xamarin.Forms;
using IxraTia.Sante.Commons;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.ViewModels.Reimbursements;
using IxraTia.Sante.Views.Reimbursements;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IxraTia.Sante.ViewModels.Wrappers;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class ReimbursementsViewModel : BaseTabViewModel
    {
        public bool IsPendingNavigation = false;
        public ReimbursementsViewModel(INavigation navigation) : base(navigation)
        {
            RefreshDynamicLabels();
            // Each subscription is removed before it is added, so a rebuilt model does not stack a
            // second handler.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                RefreshDynamicLabels();
            });
            // The subscriber is the string itself, not this instance, so any earlier handler
            // registered under that same string is dropped here.
            MessagingCenter.Unsubscribe<string, string>("Reimbursements", "Navigate");
            MessagingCenter.Subscribe<string, string>("Reimbursements", "Navigate",(sender, args) =>
            {
                if (sender == "Reimbursements")
                {
                    // Busy is cleared first because DoOnSelectedItemCommand ignores requests while
                    // IsTabsBusy is true.
                    IsTabsBusy = false;
                    OnSelectedItemCommand.Execute(args);
                }
            });
          
            MessagingCenter.Unsubscribe<string, bool>("ReimbursementsIsBusy", "");
            MessagingCenter.Subscribe<string, bool>("ReimbursementsIsBusy", "", (sender, isBusy) =>
            {
                if (sender == "ReimbursementsIsBusy")
                {
                    IsTabsBusy = isBusy;
                }
            });
            // Opens on the pending tab only in the Sante app with the pending flag set. Otherwise
            // it opens on the done tab.
            if(IsSanteApp && Constants.IsPendingReimbursement)
                MessagingCenter.Send("Reimbursements", "Navigate", "pending");
            else
                MessagingCenter.Send("Reimbursements", "Navigate", "done");
        }

        public override async Task DoOnSelectedItemCommand(object param) 
        {
            try
            {
                if (IsTabsBusy)
                    return;
                // Every tab is closed first, so exactly one is open after a known key. An unknown
                // key leaves all tabs closed and View unchanged.
                foreach (TabModel tm in Tabs)
                    tm.IsOpenned = false;
                switch (param as string) 
                {
                    case "done":
                        Tabs[0].IsOpenned = true;
                        View = Tabs[0].View;
                        IsPendingNavigation = false;
                        break;
                    case "pending":
                        Tabs[1].IsOpenned = true;
                        View = Tabs[1].View;
                        IsPendingNavigation = true;
                        break;
                    case "statements":
                        Tabs[2].IsOpenned = true;
                        View = Tabs[2].View;
                        break;
                    // Details keeps the originating tab highlighted, chosen by
                    // IsPendingNavigation, and shows a newly created details view.
                    case "details":
                        if (IsPendingNavigation)
                            Tabs[1].IsOpenned = true;
                        else
                            Tabs[0].IsOpenned = true;
                        View = new ReimbursementDetailsView();
                        break;
                }
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                Constants.Status = new Models.Statut() { Message = ex.Message };
                await ShowExceptionOrErrorMessage(Resources["MsgServiceDown"]);
                _loggerService.Error(ex: ex);
            }
        }

        /// <summary>
        /// Back from the details view returns to the tab it came from through the same Navigate
        /// message. From any tab view it falls back to the base behaviour.
        /// </summary>
        public override async Task DoOnBackCommand(object param)
        {
            if (View is ReimbursementDetailsView)
            {
                if (IsPendingNavigation)
                    MessagingCenter.Send("Reimbursements", "Navigate", "pending");
                else
                    MessagingCenter.Send("Reimbursements", "Navigate", "done");
            }
            else
                await base.DoOnBackCommand(param);
        }

        /// <summary>
        /// Rebuilds the title and tabs from Resources, so a ChangeLanguage message recreates all
        /// three tab views in the new language and resets the screen to the done tab. The tab order
        /// is fixed at index 0 done, 1 pending and 2 e-statements, and DoOnSelectedItemCommand
        /// relies on it.
        /// </summary>
        private void RefreshDynamicLabels()
        {
            Title = Resources["BtnMenuReimbursements"];
            Tabs = new ObservableCollection<TabModel>()
            {
                new TabModel()
                {
                    Title = Resources["LblDone"],
                    IsOpenned = false,
                    View = new DoneReimbursementsView()
                },
                new TabModel()
                {
                    Title = Resources["LblPending"],
                    IsOpenned = false,
                    View = new PendingReimbursementsView()
                },
                new TabModel()
                {
                    Title = Resources["LblEStatements"],
                    IsOpenned = false,
                    View = new EstatementsView()
                }
            };
            Tabs[0].IsOpenned = true;
            View = Tabs[0].View;
            IsPendingNavigation = false;
        }
    }
}
