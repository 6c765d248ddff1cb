/*
 * Adds a settable ItemColor to the partial ItemMenuMyProfile class.
 */
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public partial class ItemMenuMyProfile
    {
        public Color ItemColor { get; set; }
    }
}
