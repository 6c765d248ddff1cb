/*
 * Builds the app's master-detail shell with no navigation bar, a menu pane holding a MenuView and
 * the given page as detail.
 */
using IxraTia.Sante.Views;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels
{
    public class MasterDetailPage : Xamarin.Forms.MasterDetailPage
    {
        public MasterDetailPage(ContentPage detail) : base()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            // Right-to-left on the shell mirrors the layout, moving the menu pane to the opposite
            // side; master and detail are reset to left-to-right so their own content is not
            // mirrored.
            FlowDirection = FlowDirection.RightToLeft;
            Master = new ContentPage()
            {
                FlowDirection = FlowDirection.LeftToRight,
                Title = "QUALAREL",
                Content = new StackLayout
                {
                    Children =
                    {
                        new MenuView(),
                    }
                }
            };
         
            // The detail page is wrapped in a ShadowNavigationPage rather than shown directly.
            Detail = new ShadowNavigationPage(detail);
             Detail.FlowDirection = FlowDirection.LeftToRight;
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }

}
