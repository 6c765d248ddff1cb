/*
 * Shows a left-to-right popup with no navigation bar that backdrop taps cannot close, bound to a
 * view model built from the caller's navigation.
 */
using IxraTia.Sante.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupExpiredPasswordView : PopupPage
    {
        public PopupExpiredPasswordView(INavigation navigation)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            CloseWhenBackgroundIsClicked = false;
            // The page keeps no reference to navigation; only the view model receives it.
            BindingContext = new PopupExpiredPasswordViewModel(navigation);
            FlowDirection = FlowDirection.LeftToRight;
        }
    }
}
