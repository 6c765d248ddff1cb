/*
 * Account membership panel that creates its own view model, binds it as the data context, and
 * clears list selection after each tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using IxraTia.Sante.ViewModels.MyAccount;

namespace IxraTia.Sante.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MembershipView : ContentView
    {
        readonly MembershipViewModel _vm;
        readonly bool _isFinishLoaded;

        public MembershipView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // The view model receives this view's Navigation, so it can navigate from commands.
            _vm = new MembershipViewModel(Navigation);
            BindingContext = _vm;
        }

        /// <summary>
        /// Resetting SelectedItem stops the tapped row from staying highlighted.
        /// </summary>
        void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
