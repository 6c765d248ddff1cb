using IxraTia.Sante.ViewModels.ContactUs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.ContactUs
{
    /// <summary>
    /// Vue de la page 'Nous contacter'.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsView : ContentPage
    {

        /// <summary>
        /// Le view model de la vue.
        /// </summary>
        private readonly ContactUsViewModel _vm;

        /// <summary>
        /// Constructeur.
        /// </summary>
        public ContactUsView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // Navigation is passed so the view model can navigate; BindingContext is set after it
            // exists.
            _vm = new ContactUsViewModel(Navigation);
            this.BindingContext = _vm;
        }

        /// <summary>
        /// Override la gestion du retour physique.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // While busy, returning true swallows the back press so the user cannot leave
            // mid-operation; returning false would let the platform pop the page.
            if (_vm.IsBusy)
                return true;

            _vm.OnBackCommand.Execute(null);

            // Always true: navigation back is left to OnBackCommand rather than the default pop.
            return true;
        }
    }
}
