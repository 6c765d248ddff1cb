/*
 * Describes one tab: its title, whether it is open, and the view it shows. Each setter raises a
 * change notification named after its property, so bound controls refresh.
 */
using IxraTia.Sante.Commons;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class TabModel : BaseRaiseEvent
    {
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private bool _isOpenned;
        public bool IsOpenned
        {
            get => _isOpenned;
            set
            {
                _isOpenned = value;
                RaisePropertyChanged("IsOpenned");
            }
        }

        /// <summary>
        /// Holds a Xamarin.Forms view instance, so whoever fills this property supplies the tab's
        /// content.
        /// </summary>
        private View _view;
        public View View
        {
            get => _view;
            set
            {
                _view = value;
                RaisePropertyChanged("View");
            }
        }
    }
}
