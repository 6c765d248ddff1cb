/*
 * Adds a private array of map pins to the partial FindDoctorView content page.
 */
using IxraTia.Sante.Models;
using IxraTia.Sante.ViewModels.Geolocalization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;

namespace IxraTia.Sante.Views.Geolocalization
{
    public partial class FindDoctorView : ContentPage
    {
        #region variables  
        /// <summary>
        /// Stays null until an array of map pins is assigned.
        /// </summary>
        Pin[] tabPins;
        #endregion
    }
}
