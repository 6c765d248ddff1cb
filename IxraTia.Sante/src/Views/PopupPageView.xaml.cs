/*
 * Popup page whose view model receives the page's navigation; a tap toggles a checkbox, and a
 * checkbox change is saved to preferences.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.ViewModels;
using Xamarin.Essentials;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupPageView : PopupPage
    {
        public PopupPageView()
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            // Tapping outside the popup does not dismiss it.
            this.CloseWhenBackgroundIsClicked = false;

            this.BindingContext = new PopupPageViewModel(this.Navigation);
            this.FlowDirection = FlowDirection.LeftToRight;
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // Flipping IsChecked raises that checkbox's change event as a direct tap would.
            this.CheckBox.IsChecked = !this.CheckBox.IsChecked;
        }

        private void CheckBox2_OnCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Stored inverted: checking the box saves false, unchecking saves true.
            Preferences.Set("showInfoFirstConnectionPopup", !e.Value);
        }
    }
}
