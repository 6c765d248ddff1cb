/*
 * Loads compiled XAML, hides the navigation bar, and binds the view to a new view model given this
 * view's Navigation.
 */
using IxraTia.Sante.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EservicesView : ContentView
    {
        #region Fields
        private readonly EservicesViewModel _vm;
        #endregion

        public EservicesView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new EservicesViewModel(Navigation);
            // Bindings declared in the XAML resolve against this view model.
            BindingContext = _vm;
        }
    }
}
