/*
 * A content view defined entirely in XAML; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IxraTia.Sante.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingView : ContentView
	{
		public LoadingView ()
		{
            // Skipping this leaves the view without its declared children.
            InitializeComponent();
        }
	}
}
