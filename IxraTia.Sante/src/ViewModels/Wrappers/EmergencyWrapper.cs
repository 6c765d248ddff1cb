/*
 * Groups an image, an uppercased title and an ordered set of detail steps into one emergency card
 * for binding. The constructor stores the given collection itself, so changes made to it elsewhere
 * reach the view through its own collection events. Every property raises a change notification
 * when set.
 */
using IxraTia.Sante.Commons;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class EmergencyWrapper : BaseRaiseEvent
    {
        #region Fields

        private ImageSource _image;
        private string _title;
        private ObservableCollection<EmergencyDetailWrapper> _explanation;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Image, Title and Explaination null.
        /// </summary>
        public EmergencyWrapper()
        {

        }

        public EmergencyWrapper(ImageSource image, string title, ObservableCollection<EmergencyDetailWrapper> explanation)
        {
            Image = image;
            // The title is uppercased with the current culture; a null title throws here.
            Title = title.ToUpper();
            // The field holds the caller's collection instance, not a copy.
            Explaination = explanation;
        }

        #endregion

        #region Notified properties

        public ImageSource Image
        {
            get { return _image; }
            set
            {
                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// The property name is spelled "Explaination"; bindings must use that exact spelling.
        /// </summary>
        public ObservableCollection<EmergencyDetailWrapper> Explaination
        {
            get { return _explanation; }
            set
            {
                _explanation = value;
                RaisePropertyChanged(nameof(Explaination));
            }
        }

        #endregion

    }
}
