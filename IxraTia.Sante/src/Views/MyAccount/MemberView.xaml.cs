/*
 * Loads the compiled XAML layout, hides the navigation bar, and binds the view to a
 * MemberViewModel built with this view's Navigation.
 */
using IxraTia.Sante.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberView : ContentView
    {
        private readonly MemberViewModel _vm;

        public MemberView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new MemberViewModel(Navigation);

            // Set after the view model exists, so the XAML bindings resolve against it.
            BindingContext = _vm;
        }
    }
}
