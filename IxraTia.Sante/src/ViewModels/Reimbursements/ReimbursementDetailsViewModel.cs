/*
 * Shows one act's details, taken from Constants.SelectedAct, which the pending list sets before it
 * sends the navigation message. The act is wrapped in an ActWrapper using its
 * ReimbursementCurrencyId.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.ViewModels.Wrappers;
using System;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Reimbursements
{
    public class ReimbursementDetailsViewModel : BaseViewModel
    {
        private ReimbursementWrapper _act;
        /// <summary>
        /// The display form of the same act, built with the currency copied from its group.
        /// </summary>
        private ActWrapper _details;

        public ReimbursementDetailsViewModel(INavigation navigation) : base(navigation)
        {
            Init();
        }

        private async void Init() 
        {
            try
            {
                MessagingCenter.Send("ReimbursementsIsBusy", "", true);
                // Construction reads the shared selection once, so it must be set before this
                // model is built. If it is null, the next line throws and the error message is
                // shown instead.
                Act = Constants.SelectedAct;
                Details = new ActWrapper(Act.Act, Act.ReimbursementCurrencyId);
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

        public ReimbursementWrapper Act
        {
            get { return _act; }
            set
            {
                _act = value;
                RaisePropertyChanged("Act");
            }
        }

        public ActWrapper Details
        {
            get { return _details; }
            set
            {
                _details = value;
                RaisePropertyChanged("Details");
            }
        }
    }
}
