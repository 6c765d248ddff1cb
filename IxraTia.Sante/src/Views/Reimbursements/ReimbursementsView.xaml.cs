/*
 * Handles the reimbursements page's hardware back button through its view model: presses are
 * ignored while busy, sent as a navigation message when a details view is shown, and otherwise
 * passed to the view model's back command.
 */
using IxraTia.Sante.ViewModels.Reimbursements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReimbursementsView : ContentPage
    {
        private readonly ReimbursementsViewModel _vm;

        public ReimbursementsView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new ReimbursementsViewModel(Navigation);
            BindingContext = _vm;
        }

        /// <summary>
        /// Every path returns true, so the platform never performs its default back navigation
        /// here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(_vm.IsBusy) return true;
            if (Content.Content is ReimbursementDetailsView)
            {
                if(_vm.IsPendingNavigation) MessagingCenter.Send<string, string>("Reimbursements", "Navigate", "pending");
                else MessagingCenter.Send<string, string>("Reimbursements", "Navigate", "done");
                return true;
            }

            _vm.OnBackCommand.Execute(null);
            return true;
        }
    }
}
