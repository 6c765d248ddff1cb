/*
 * Code-behind for a view that hides the navigation bar, binds a view model given this view's
 * Navigation, and clears list selection after taps.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IxraTia.Sante.ViewModels;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UsefulNumbersView : ContentView
    {
        public UsefulNumbersView()
        {
            InitializeComponent();        
            NavigationPage.SetHasNavigationBar(this, false);
            
            BindingContext = new UsefulNumbersViewModel(Navigation);
        }

        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as ListView;
            // Clearing SelectedItem removes the highlight the tap leaves on the row.
            listView.SelectedItem = null;
        }
    }
}
