/*
 * Catches the back button and turns it into an FAQ "Navigate" message chosen by which inner view
 * is showing, or else runs the view model's back command.
 */
using IxraTia.Sante.Customs;
using IxraTia.Sante.ViewModels.FAQ;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FAQView : ContentPage
    {
        readonly FAQViewModel _vm;

        public FAQView()
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The view model gets this page's Navigation so its own commands can move between
            // pages.
            _vm = new FAQViewModel(Navigation);
            BindingContext = _vm;
        }

        protected override bool OnBackButtonPressed()
        {
            //rejected if is busy
            if (_vm.IsBusy)
                return true;

            // Question detail is checked before section detail; IsSectionNavigation decides
            // whether back goes to section details or the common list.
            if (this.Content.Content is QuestionDetailView)
            {
                if (_vm.IsSectionNavigation)
                {
                    //from section details
                    MessagingCenter.Send("FAQ", "Navigate", "sectionDetails");
                    // Returning true keeps the platform from popping the page itself.
                    return true;
                }
                else
                {
                    //from section menu for search question
                    MessagingCenter.Send("FAQ", "Navigate", "common");
                    return true;
                }
            }

            if (this.Content.Content is SectionDetailView)
            {
                //from section details
                MessagingCenter.Send("FAQ", "Navigate", "section");
                return true;
            }

            _vm.OnBackCommand.Execute(null);
            return true;
        }
    }
}
