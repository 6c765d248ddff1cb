/*
 * A Xamarin.Forms page that hides its navigation bar, binds to a view model given its Navigation
 * and start-on-numbers flag, and routes hardware back presses to that view model.
 */
using IxraTia.Sante.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsefulLinksAndNumbersView : ContentPage
    {
        readonly UsefulLinksAndNumbersViewModel _vm;

        public UsefulLinksAndNumbersView(bool navigateToUsefulNumbers = false)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new UsefulLinksAndNumbersViewModel(Navigation, navigateToUsefulNumbers);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true marks the press as handled, so the platform doesn't pop the page
            // itself.
            return true;
        }
    }
}
