/*
 * Code-behind for a view that binds to a view model built from its Navigation and clears the list
 * selection after each tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.ViewModels.FAQ;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionView : ContentView
    {
        public SectionView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            BindingContext = new SectionViewModel(Navigation);
        }

        /// <summary>
        /// Clearing SelectedItem removes the row highlight and lets the same row be tapped again.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
