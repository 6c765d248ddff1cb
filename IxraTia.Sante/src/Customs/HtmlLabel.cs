/*
 * Label subclass adding no members, so it behaves like Label.
 */
using Xamarin.Forms;

namespace IxraTia.Sante.Customs
{
    public class HtmlLabel : Label
    {
    }
}
