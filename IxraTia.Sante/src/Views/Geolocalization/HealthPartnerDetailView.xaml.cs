/*
 * Shows a health partner's details without a navigation bar, binding the page to a view model
 * built with this page's Navigation, and routes the hardware back button to that view model's back
 * command.
 */
using IxraTia.Sante.ViewModels.Geolocalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Geolocalization
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HealthPartnerDetailView : ContentPage
    {
        private readonly HealthPartnerDetailViewModel _vm;

        public HealthPartnerDetailView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new HealthPartnerDetailViewModel(Navigation);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true marks the press as handled, so Xamarin.Forms skips its default pop
            // and the command alone decides what happens.
            return true;
        }
    }
}
