/*
 * Builds the menu view, binds it to a view model given this view's navigation, then trims the menu
 * grid.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.ViewModels;

namespace IxraTia.Sante.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentView
    {
        public MenuView()
        {
            InitializeComponent();
            this.BindingContext = new BaseViewModel(Navigation);

            // Picks the second-to-last child by insertion order, which need not be in the row
            // collapsed next.
            Menu.Children.Remove(Menu.Children[Menu.Children.Count - 2]);
            Menu.RowDefinitions[Menu.RowDefinitions.Count - 2].Height = new GridLength(1, GridUnitType.Absolute);
        }
    }
}
