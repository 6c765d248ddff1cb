/*
 * Shows a XAML-built list of common questions bound to a view model that receives this view's
 * Navigation; tapping a row clears the selection.
 */
using IxraTia.Sante.ViewModels.FAQ;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonQuestionsView : ContentView
    {
        public CommonQuestionsView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Navigation is passed once, when the view is created.
            BindingContext = new CommonQuestionsViewModel(Navigation);
        }

        /// <summary>
        /// Clearing SelectedItem keeps the tapped row from staying highlighted.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
