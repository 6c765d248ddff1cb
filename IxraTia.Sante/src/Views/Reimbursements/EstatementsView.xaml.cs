using IxraTia.Sante.ViewModels.Reimbursements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EstatementsView : ContentView
    {
        readonly EstatementsViewModel _vm;

        public EstatementsView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // The view model is constructed with this view's Navigation object and kept in a
            // field.
            _vm = new EstatementsViewModel(Navigation);
            // Setting BindingContext after InitializeComponent makes the XAML bindings resolve
            // against this view model.
            BindingContext = _vm;
        }
    }
}
