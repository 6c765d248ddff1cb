/*
 * Code-behind for a page that hides the navigation bar, binds to a view model built with this
 * page's navigation, and routes the hardware back button to that view model's back command.
 */
using IxraTia.Sante.ViewModels.Reimbursements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
#pragma warning disable 612
    public partial class EStatementView : ContentPage
#pragma warning restore 612
    {
        private readonly EStatementViewModel _vm;
        public EStatementView()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            _vm =  new EStatementViewModel(Navigation);
            BindingContext = _vm; 
        }

        protected override bool OnBackButtonPressed()
        {
            _vm.OnBackCommand.Execute(null);
            // Returning true suppresses the default pop, so only the command decides what back
            // does.
            return true; 
        }
    }
}
