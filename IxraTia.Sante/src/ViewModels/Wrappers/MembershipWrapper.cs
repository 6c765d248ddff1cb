/*
 * Holds one beneficiary of a membership for display: the full name, a localized "period" line
 * built from the start date, the raw beneficiary and membership objects, and a visibility flag.
 * All values are computed once in the constructor. After that, each is a notifying property.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class MembershipWrapper : BaseRaiseEvent
    {
        #region Fields

        private Beneficiary _beneficiary;
        private string _name;
        private string _period;
        private bool _isDetailsVisible;
        private MembershipDetails _details;

        #endregion

        #region Constructor

        public MembershipWrapper(Beneficiary beneficiary, MembershipDetails details, bool isDetailsVisible)
        {
            Name = beneficiary.FullName;

            // A fresh resource lookup is created for each wrapper, using the culture currently
            // stored in Constants.CultureInfo.
            LocalizedResources Resources = new LocalizedResources(typeof(Properties.SanteResources), Constants.CultureInfo);

            // StartDate.Value throws when the start date is null. In the format, "/" stands for
            // the current culture's date separator, so the day, month and year parts may be joined
            // by another character.
            Period = Resources["LblMembershipPeriod"] + " " + beneficiary.StartDate.Value.ToString("dd/MM/yyyy");

            Beneficiary = beneficiary;
            Details = details;
            // The flag is only stored; this class does not read it.
            IsDetailsVisible = isDetailsVisible;
        }

        #endregion

        #region Notified properties

        public Beneficiary Beneficiary
        {
            get { return _beneficiary; }
            set
            {
                _beneficiary = value;
                RaisePropertyChanged(nameof(Beneficiary));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public string Period
        {
            get { return _period; }
            set
            {
                _period = value;
                RaisePropertyChanged(nameof(Period));
            }
        }

        public bool IsDetailsVisible
        {
            get { return _isDetailsVisible; }
            set
            {
                _isDetailsVisible = value;
                RaisePropertyChanged(nameof(IsDetailsVisible));
            }
        }

        public MembershipDetails Details
        {
            get { return _details; }
            set
            {
                _details = value;
                RaisePropertyChanged(nameof(Details));
            }
        }

        #endregion

    }
}
