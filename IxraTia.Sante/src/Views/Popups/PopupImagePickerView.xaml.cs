/*
 * Displays a popup page with no navigation bar that stays open when its background is tapped, and
 * binds it to a view model given this page's navigation and the caller's completion source.
 */
using System.Threading.Tasks;
using IxraTia.Sante.Enums;
using IxraTia.Sante.ViewModels.Popups;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupImagePickerView : PopupPage
    {
        public PopupImagePickerView(TaskCompletionSource<FilePicker?> tcs)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            CloseWhenBackgroundIsClicked = false;
            // The caller awaits tcs for a nullable FilePicker result, and this page never
            // completes it; only the view model holds both the source and the navigation.
            BindingContext = new PopupImagePickerViewModel(Navigation, tcs);
        }
    }
}
