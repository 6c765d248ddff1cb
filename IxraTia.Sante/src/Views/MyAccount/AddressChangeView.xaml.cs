/*
 * Hosts the address-change form, hiding the navigation bar and binding the fields to a view model
 * that receives this view's Navigation. Pressing the keyboard's completion key moves focus field
 * by field. The last field submits the form through the view model's validate command.
 */
using IxraTia.Sante.ViewModels.MyAccount;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressChangeView : ContentView
    {
        private readonly AddressChangeViewModel _vm;

        public AddressChangeView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Built after InitializeComponent so the named entries exist before their handlers are
            // attached below.
            _vm = new AddressChangeViewModel(Navigation);
            BindingContext = _vm;

            Address.Completed += (sender, args) =>
            {
                Building.Focus();
            };
            Building.Completed += (sender, args) =>
            {
                Complement.Focus();
            };
            Complement.Completed += (sender, args) =>
            {
                Zip.Focus();
            };
            Zip.Completed += (sender, args) =>
            {
                City.Focus();
            };
            // City gets no Completed handler here, so this chain for the phone fields is separate
            // from the address chain.
            Phone.Completed += (sender, args) =>
            {
                Mobile.Focus();
            };
            Mobile.Completed += (sender, args) =>
            {
                // A null parameter is passed, so the command must not depend on one.
                _vm.OnValidateCommand.Execute(null);
            };
        }
    }
}
