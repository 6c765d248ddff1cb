/*
 * Builds a page with no navigation bar, binds it to a view model created with this page's
 * Navigation, and hands the hardware back button to that view model's back command.
 */
using IxraTia.Sante.ViewModels;
using IxraTia.Sante.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TpCardSelectBeneficiaryView : ContentPage
    {
        private readonly TpCardSelectBeneficiaryViewModel _vm;

        public TpCardSelectBeneficiaryView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new TpCardSelectBeneficiaryViewModel(Navigation);

            this.BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true stops the default back behaviour, so only the back command decides
            // what happens.
            return true;
        }
    }
}
