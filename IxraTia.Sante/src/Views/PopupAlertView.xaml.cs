/*
 * Builds a popup alert that passes its message, title, button labels and optional result source to
 * a view model set as the binding context.
 */
namespace IxraTia.Sante.Views
{
    using System.Threading.Tasks;

    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using ViewModels;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupAlertView : PopupPage
    {
        public PopupAlertView(INavigation navigation, string message, string title = null, string btnValidate = null, string btnCancel = null, TaskCompletionSource<bool> tcs = null)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Tapping the dimmed background leaves the popup open.
            CloseWhenBackgroundIsClicked = false;
            // The optional TaskCompletionSource is handed on with the other arguments.
            this.BindingContext = new PopupAlertViewModel(navigation, message, title, btnValidate, btnCancel, tcs);
            this.FlowDirection = FlowDirection.LeftToRight;
        }
    }
}
