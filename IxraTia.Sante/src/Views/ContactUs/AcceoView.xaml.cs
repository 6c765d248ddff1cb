/*
 * Code-behind for a page shown without a navigation bar that builds its view model from its own
 * Navigation, binds to it, and sends the hardware back button to that view model's back command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IxraTia.Sante.ViewModels.ContactUs;

namespace IxraTia.Sante.Views.ContactUs
{
    public partial class AcceoView : ContentPage
    {
        private readonly AcceoViewModel _vm;
        public AcceoView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new AcceoViewModel(Navigation);
            BindingContext = _vm;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the platform never pops the page
            // itself; presses are ignored while busy.
            if (_vm.IsBusy) return true;

            _vm.OnBackCommand.Execute(null);
            return true;
        }
    }
}
