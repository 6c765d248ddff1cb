/*
 * Emergency page that hides its navigation bar, binds a view model built with its navigation, and
 * hands hardware back presses to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using IxraTia.Sante.ViewModels;

namespace IxraTia.Sante.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmergencyView : ContentPage
    {
        private readonly EmergencyViewModel _vm;

        /// <summary>
        /// Resetting the selection leaves no row highlighted after a tap.
        /// </summary>
        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        //Bouton retour péridophérique
        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // True cancels the default back navigation, leaving it to the command.
            return true;
        }

        public EmergencyView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new EmergencyViewModel(Navigation);
            BindingContext = _vm;
        }
    }
}
