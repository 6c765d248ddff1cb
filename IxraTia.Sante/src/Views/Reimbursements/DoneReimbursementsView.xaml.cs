/*
 * Builds the view's own view model from the view's Navigation, binds it as the data context for
 * the compiled XAML, and clears the list's selection after each tap.
 */
using IxraTia.Sante.Customs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoneReimbursementsView : ContentView
    {
        private readonly IxraTia.Sante.ViewModels.Reimbursements.DoneReimbursementsViewModel _vm;

        public DoneReimbursementsView()
        {
            InitializeComponent();

            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            _vm = new IxraTia.Sante.ViewModels.Reimbursements.DoneReimbursementsViewModel(base.Navigation);

            base.BindingContext = _vm;
        }

        /// <summary>
        /// Resetting SelectedItem removes the highlight from the tapped row, so it does not stay
        /// shown as selected.
        /// </summary>
        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
