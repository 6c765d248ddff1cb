/*
 * Code-behind for a Xamarin.Forms page: it hides the navigation bar, binds to a view model that
 * receives the page's Navigation, and ignores hardware back presses while that view model reports
 * busy.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.ViewModels;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AuthenticationView : ContentPage
	{
        AuthenticationViewModel _vm;
        public AuthenticationView ()
		{
			InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new AuthenticationViewModel(Navigation);
            this.BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            if (_vm.IsBusy)
            {
                // Returning true marks the back press as handled, so the page stays open until
                // IsBusy clears.
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
    }
}
