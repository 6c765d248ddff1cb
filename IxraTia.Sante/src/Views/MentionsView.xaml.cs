/*
 * Code-behind for a page that hides its navigation bar and binds to a view model built with the
 * page's navigation service.
 */
using IxraTia.Sante.ViewModels;
using IxraTia.Sante.Customs;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MentionsView : ContentPage
    {
        public MentionsView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new MentionsViewModel(Navigation);
        }
    }
}
