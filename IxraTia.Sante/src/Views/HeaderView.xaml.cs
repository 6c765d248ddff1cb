/*
 * A XAML content view whose code-behind does nothing but build its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderView : ContentView
	{
		public HeaderView ()
		{
            // Without this call the view shows none of its declared content.
            InitializeComponent();
		}
	}
}
