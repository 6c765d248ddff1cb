/*
 * Content view that hides the navigation bar, binds to a view model built from its Navigation, and
 * clears the list's selection after each tap.
 */
using IxraTia.Sante.ViewModels.FAQ;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionDetailView : ContentView
    {
        public SectionDetailView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new SectionDetailViewModel(Navigation);
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Deselect the item.
            var listView = (ListView)sender;
            // Clearing the selection keeps the tapped row from staying highlighted.
            listView.SelectedItem = null;
        }
    }
}
