/*
 * View that starts hidden until something sets IsVisible.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    public class CustomTeaserView : View
	{
		public CustomTeaserView()
		{
			IsVisible = false;
		}
	}
}
