/*
 * Entry that requests a height of 40 when created.
 */
using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    public class CustomEntry : Entry
    {
        public CustomEntry()
        {
            HeightRequest = 40;
        }
    }
}
