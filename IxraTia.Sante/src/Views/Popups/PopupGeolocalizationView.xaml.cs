/*
 * Builds a page without a navigation bar, laid out left to right, and binds it to a
 * geolocalization view model that receives the caller's navigation.
 */
using IxraTia.Sante.ViewModels.Popups;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupGeolocalizationView : ContentPage
    {
        public PopupGeolocalizationView(INavigation navigation)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new PopupGeolocalizationViewModel(navigation);
            // Setting left-to-right here stops the page from inheriting the parent's flow
            // direction.
            FlowDirection = FlowDirection.LeftToRight;
        }
    }
}
