/*
 * Sets up a content view without a navigation bar, binds it to a view model given this view's
 * Navigation, and clears list selection after each tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IxraTia.Sante.ViewModels.FAQ;
using IxraTia.Sante.Customs;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionDetailView : ContentView
    {
        public QuestionDetailView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new QuestionDetailViewModel(Navigation);
        }

        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var listView = sender as ListView;
            // Clearing the selection keeps the tapped row from staying highlighted.
            listView.SelectedItem = null;
        }
    }
}
