/*
 * Code-behind for a map page: it hides the navigation bar, binds a view model built with the
 * page's navigation, gives it the XAML map, and routes hardware back presses to its back command.
 */
using System;
using IxraTia.Sante.ViewModels.Geolocalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Geolocalization
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FindDoctorView : ContentPage
    {
        private readonly FindDoctorViewModel _vm;

        public FindDoctorView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            _vm = new FindDoctorViewModel(Navigation);

            BindingContext = _vm;
            // Map exists only after InitializeComponent has run.
            _vm.Map = Map;
        }

        protected override bool OnBackButtonPressed()
        {
            // Back presses are ignored while the view model is busy.
            if (_vm.IsBusy) return true;
            _vm.OnBackCommand.Execute(null);
            // Returning true always cancels the default back navigation.
            return true;
        }

    }
}
