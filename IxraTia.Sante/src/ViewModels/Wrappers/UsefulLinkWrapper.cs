/*
 * Holds one useful link as a message and its link text. Each property raises a change notification
 * when set.
 */
using IxraTia.Sante.Commons;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class UsefulLinkWrapper : BaseRaiseEvent
    {
        /// <summary>
        /// Leaves both values null for the caller to set through the properties.
        /// </summary>
        public UsefulLinkWrapper()
        {

        }

        public UsefulLinkWrapper(string message, string link)
        {
            Message = message;
            Link = link;
        }

        private string _message;
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }

        private string _link;
        public string Link
        {
            get => _link;
            set
            {
                _link = value;
                RaisePropertyChanged("Link");
            }
        }
    }
}
