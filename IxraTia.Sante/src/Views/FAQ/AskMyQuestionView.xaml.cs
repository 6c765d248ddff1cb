/*
 * Builds the FAQ question view from its XAML, hides the navigation bar and binds it to a view
 * model that receives this view's Navigation.
 */
using IxraTia.Sante.ViewModels.FAQ;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskMyQuestionView : ContentView
    {
        public AskMyQuestionView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new AskMyQuestionViewModel(Navigation);
        }
    }
}
