/*
 * Builds a compiled XAML view, sets its navigation-bar flag off, and binds it to a beneficiary
 * details view model created with the view's own Navigation.
 */
using IxraTia.Sante.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeneficiaryDetailsView : ContentView
    {
        private readonly BeneficiaryDetailsViewModel _vm;

        public BeneficiaryDetailsView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new BeneficiaryDetailsViewModel(Navigation);

            BindingContext = _vm;
        }
    }
}
