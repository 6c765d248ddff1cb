/*
 * Code-behind for a Xamarin.Forms page that loads its XAML, binds a profile-menu view model that
 * receives this page's navigation, and hides the navigation bar.
 */
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyProfile {
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfileMenuView : global::Xamarin.Forms.ContentPage {
        
        public MyProfileMenuView() {
            this.InitializeComponent();
            this.BindingContext = new ViewModels.MyProfile.MyProfileMenuViewModel(base.Navigation);
            // The attached property only has a visible effect when this page is shown inside a
            // NavigationPage.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
