/*
 * Describes one useful number entry: title, number, message, button text and an IsCallCommand
 * flag. Each setter raises a change notification carrying its property name, so bound labels and
 * buttons refresh.
 */
using IxraTia.Sante.Commons;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class UsefulNumberWrapper : BaseRaiseEvent
    {
        /// <summary>
        /// Leaves every text null and IsCallCommand false until the properties are set.
        /// </summary>
        public UsefulNumberWrapper()
        {
        }

        /// <summary>
        /// isCallCommand defaults to true, so only callers that pass false get an entry with the
        /// flag cleared.
        /// </summary>
        public UsefulNumberWrapper(string title, string number, string message, string button, bool isCallCommand = true)
        {
            Title = title;
            Number = number;
            Message = message;
            Button = button;
            IsCallCommand = isCallCommand;
        }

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

        private string _number;
        public string Number
        {
            get => _number;
            set
            {
                _number = value;
                RaisePropertyChanged("Number");
            }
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

        private string _button;
        public string Button
        {
            get => _button;
            set
            {
                _button = value;
                RaisePropertyChanged("Button");
            }
        }

        private bool _isCallCommand;
        public bool IsCallCommand
        {
            get => _isCallCommand;
            set
            {
                _isCallCommand = value;
                RaisePropertyChanged("IsCallCommand");
            }
        }
    }
}
