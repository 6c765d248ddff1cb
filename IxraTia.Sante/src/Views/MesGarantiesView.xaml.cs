/*
 * Code-behind for a page without a navigation bar whose view model is kept in a field so the
 * hardware back button can reach it.
 */
using IxraTia.Sante.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MesGarantiesView : ContentPage
    {
        private readonly MesGarantiesViewModel _vm;  

        public MesGarantiesView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new MesGarantiesViewModel(Navigation);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true cancels the platform's default back handling and leaves the response
            // to the view model's command.
            return true;
        }
    }
}
