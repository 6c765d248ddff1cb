/*
 * Base for bindable objects; calling RaisePropertyChanged from a property setter with no argument
 * fills in that property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IxraTia.Sante.Commons
{
    public class BaseRaiseEvent : INotifyPropertyChanged
    {
        public void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
