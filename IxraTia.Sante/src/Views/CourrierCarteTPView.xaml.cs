/*
 * Code-behind for a page that hides its navigation bar, binds to a view model given the page's
 * navigation, clears list selection on tap and routes the back button to the view model.
 */
using IxraTia.Sante.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourrierCarteTPView : ContentPage
    {
        private readonly CourrierCarteTPViewModel _vm;
        public CourrierCarteTPView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new CourrierCarteTPViewModel(Navigation);

            BindingContext = _vm;
        }

        /// <summary>
        /// Clearing the selection keeps a tapped row from staying highlighted.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true marks the press as handled, so the platform does not pop the page
            // itself.
            return true;
        }
    }
}
