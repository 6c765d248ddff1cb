/*
 * Shows one membership as an expandable group whose items are the beneficiary wrappers. Toggling
 * IsDetailsVisible swaps the plus and minus icons and recomputes the row height from the item
 * count. It then broadcasts that height over MessagingCenter, so the view cell can resize. The
 * class raises its own PropertyChanged event for these values, separate from the base collection's
 * notifications.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    /// <summary>
    /// A collection of MembershipWrapper items that also carries group-level properties for a
    /// grouped list.
    /// </summary>
    public class MembershipGroupWrapper : ObservableCollection<MembershipWrapper>, INotifyPropertyChanged
    {
        #region Fields

        private ImageSource _image;
        private bool _isDetailsVisible;
        private int _RowHeight;

        #endregion

        #region Constructor

        public MembershipGroupWrapper(MembershipDetails membership, IEnumerable<MembershipWrapper> beneficiaries, bool isDetailsVisible = false)
        {
            // The title puts the product name and the contract name on two lines; a null Product
            // or Contract throws.
            Title = membership.Product.Name + "\n" + membership.Contract.Name;
            Details = membership;

            // When false, the beneficiaries are not added at all, and the group starts empty.
            if (isDetailsVisible)
            {
                // Items are added before IsDetailsVisible is set, so the height computed there
                // counts them.
                beneficiaries.ToList().ForEach(x => Add(x));
            }

            // The setter runs here, so the icon, the height and the "ViewCell" message are all
            // produced during construction.
            IsDetailsVisible = isDetailsVisible;
        }

        #endregion

        #region Models

        public string Title { get; set; }

        public MembershipDetails Details { get; set; }

        public ImageSource Image
        {
            get { return _image; }
            set
            {
                _image = value;
                RaisePropertyChanged(nameof(Image));
            }
        }

        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            set
            {
                _isDetailsVisible = value;
                RaisePropertyChanged(nameof(IsDetailsVisible));

                Image = _isDetailsVisible ? ImageSource.FromFile("moins.png") : ImageSource.FromFile("plus.png");
                // Example: three items while open give 420 + 3 × 40 = 540; a closed group gives 80
                // whatever its count.
                RowHeight = _isDetailsVisible ? 420 + this.Count() * 40 : 80;

                // The sender is "ViewCell", the message name is "Height" and the argument is the
                // int height; it is sent on every set, even when the value has not changed.
                MessagingCenter.Send("ViewCell", "Height", RowHeight);
            }
        }

        public int RowHeight
        {
            get { return _RowHeight; }
            set
            {
                _RowHeight = value;
                RaisePropertyChanged(nameof(RowHeight));

                // Also raises a change for the name "Memberships", so anything bound under that
                // name re-reads when the height changes.
                RaisePropertyChanged("Memberships");
            }
        }

        /// <summary>
        /// Because the class lists INotifyPropertyChanged again, bindings that use the interface
        /// get this event; the base collection's own Count and indexer notifications go to the
        /// hidden base event.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed</param>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
