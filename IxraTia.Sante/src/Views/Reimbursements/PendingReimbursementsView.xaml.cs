/*
 * Code-behind for a XAML content view that builds its view model from the view's Navigation, binds
 * it, and clears list selection after taps.
 */
using IxraTia.Sante.ViewModels.Reimbursements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingReimbursementsView : ContentView
    {
        private readonly PendingReimbursementsViewModel _vm;
        public PendingReimbursementsView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new PendingReimbursementsViewModel(Navigation);
            BindingContext = _vm;
        }

        /// <summary>
        /// Setting SelectedItem back to null leaves no row highlighted after a tap.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
