/*
 * Holds the title, image name, colour and navigation target of one profile menu entry as plain
 * auto-properties that raise no change notifications.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public partial class ItemMenuMyProfile
    {
        #region Constructor

        public ItemMenuMyProfile(string title, string image, Color itemColor, string target)
        {
            Title = title;
            Image = image;
            ItemColor = itemColor;
            Target = target;
        }

        #endregion

        #region Model

        public string Title { get; set; }

        public string Image { get; set; }

        /// <summary>
        /// The target string is kept exactly as given to the constructor.
        /// </summary>
        public string Target { get; set; }

        #endregion

    }
}
