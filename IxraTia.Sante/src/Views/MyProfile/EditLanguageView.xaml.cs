/*
 * Page that builds its compiled XAML controls, binds a view model made from its own navigation,
 * and hides the navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.MyProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditLanguageView : ContentPage
    {
        public EditLanguageView()
        {
            InitializeComponent();
            BindingContext = new ViewModels.MyProfile.EditLanguageViewModel(this.Navigation);
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
