/*
 * Account page bound to its view model that intercepts the back button, either publishing a
 * section navigation message or running the view model's back command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.Customs;
using IxraTia.Sante.Views;

using IxraTia.Sante.ViewModels.MyAccount;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountView : ContentPage
    {
        private readonly MyAccountViewModel _vm;

        public MyAccountView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new MyAccountViewModel(Navigation);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, so back does nothing while the view model is
            // busy.
            if (_vm.IsBusy)
                return true;
            // Address and beneficiary sub-views send a Navigate message naming the section to show
            // instead of leaving the page.
            if (Content.Content is AddressChangeView)
            {
                MessagingCenter.Send("MyAccount", "Navigate", "member");
                return true;
            }
            else if (Content.Content is BeneficiaryDetailsView)
            {
                MessagingCenter.Send("MyAccount", "Navigate", "membership");
                return true;
            }
            _vm.OnBackCommand.Execute(null);
            return true;
        }

    }
}
