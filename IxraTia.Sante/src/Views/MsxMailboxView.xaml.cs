using IxraTia.Sante.ViewModels.ContactUs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    /// <summary>
    /// The secure mailbox web page, with the session handed over by the web view's renderer.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MsxMailboxView : ContentPage
    {
        readonly MsxMailboxViewModel _vm;

        public MsxMailboxView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new MsxMailboxViewModel(Navigation);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            if (_vm.IsBusy)
                return true;

            _vm.OnBackCommand.Execute(null);
            return true;
        }
    }
}
