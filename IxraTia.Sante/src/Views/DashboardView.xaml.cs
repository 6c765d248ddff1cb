/*
 * Builds the dashboard page from its compiled XAML and hides its navigation bar. It binds the page
 * to a DashboardViewModel that is given the page's Navigation.
 */
using IxraTia.Sante.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardView : ContentPage
    {
        private readonly DashboardViewModel _vm;

        public DashboardView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new DashboardViewModel(Navigation);
            BindingContext = _vm;
        }
    }
}
