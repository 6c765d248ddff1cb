using Xamarin.Forms;

namespace IxraTia.Sante.Views
{
    /// <summary>
    /// The navigation stack of the menu's detail screens; its bar casts a shadow on platforms
    /// whose renderer draws one.
    /// </summary>
    public class ShadowNavigationPage : NavigationPage
    {
        public ShadowNavigationPage(Page root) : base(root)
        {
        }
    }
}
