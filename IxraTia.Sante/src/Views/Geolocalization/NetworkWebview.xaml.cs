/*
 * Shows the given URL in a web view without a navigation bar and passes hardware back presses to
 * its view model.
 */
using IxraTia.Sante.ViewModels.Geolocalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Geolocalization
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkWebview : ContentPage
    {
        readonly NetworkWebViewModel _vm;

        public NetworkWebview(string url)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            _vm = new NetworkWebViewModel(Navigation, url);
            BindingContext = _vm;
            webView.Source = url;
        }

        protected override bool OnBackButtonPressed()
        {
            // Both paths return true, so the default back action never runs: a busy view model
            // ignores the press; otherwise its back command runs.
            if (_vm.IsBusy)
                return true;

            _vm.OnBackCommand.Execute(null);
            return true;
        }

    }
}
