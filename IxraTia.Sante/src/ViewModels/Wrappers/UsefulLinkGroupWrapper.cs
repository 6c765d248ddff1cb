/*
 * Groups useful links under a heading. The titled constructor stores the title in upper case and
 * throws if the title is null.
 */
using System.Collections.ObjectModel;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class UsefulLinkGroupWrapper : ObservableCollection<UsefulLinkWrapper>
    {
        public UsefulLinkGroupWrapper() { }

        public UsefulLinkGroupWrapper(string title)
        {
            UsefullLinkTitle = title.ToUpper();
        }

        public string UsefullLinkTitle { get; set; }
    }
}
