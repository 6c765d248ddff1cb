/*
 * Shows one emergency in a Xamarin.Forms page with no navigation bar, bound to a view model built
 * from this page's Navigation and the given emergency. List taps clear the selection, and the
 * hardware back button is passed to the view model's back command.
 */
using IxraTia.Sante.ViewModels;
using IxraTia.Sante.ViewModels.Wrappers;
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmergencyDetailView : ContentPage
    {

        readonly EmergencyDetailViewModel _vm;

        public EmergencyDetailView(EmergencyWrapper emergency)
        {
            InitializeComponent();

            // Disable default navigationbar
            NavigationPage.SetHasNavigationBar(this, false);

            // Init and set view model
            _vm = new EmergencyDetailViewModel(Navigation, emergency);
            BindingContext = _vm;
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ListView lw = sender as ListView;
            // Clearing the selection removes the row highlight after each tap.
            lw.SelectedItem = null;
        }

        protected override bool OnBackButtonPressed()
        {
            // Launch navigation
            _vm.OnBackCommand.Execute(null);
            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page
            // itself and the command alone decides the navigation.
            return true;
        }


    }
}
