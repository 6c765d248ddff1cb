/*
 * Shows the useful-links XAML layout with the navigation bar hidden, binds it to a view model
 * given this view's Navigation, and clears each tapped row's selection.
 */
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsefulLinksView : ContentView
    {
        public UsefulLinksView()
        {
            // Must run first so the XAML-declared controls exist before the binding context is
            // set.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = new UsefulLinksViewModel(Navigation);
        }

        // Method to disable selection
        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null; // de-select the row
        }
    }
}
