/*
 * Shows reimbursement details in a XAML-compiled content view, hides the navigation bar and binds
 * the view to a reimbursement details view model.
 */
using IxraTia.Sante.ViewModels.Reimbursements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.Reimbursements
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReimbursementDetailsView : ContentView
	{
		public ReimbursementDetailsView ()
		{
			InitializeComponent ();

            NavigationPage.SetHasNavigationBar(this, false);

            // The view model gets this view's Navigation object as it is when the constructor
            // runs.
            BindingContext = new ReimbursementDetailsViewModel(Navigation);
        }
	}
}
