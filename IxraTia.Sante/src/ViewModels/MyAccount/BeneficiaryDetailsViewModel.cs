/*
 * Turns the beneficiary stored in Constants.SelectedBeneficiary into display strings for a details
 * page; MembershipViewModel stores that beneficiary just before it asks for navigation. The
 * constructor formats every field once. After that, only the period, first-mutual and Noemie
 * strings are rebuilt, each time a "ChangeLanguage" message arrives; the name, connection, birth
 * date and security number keep their first values. Each setter raises a change notification so
 * bound views refresh.
 */
using System;
using System.Runtime.CompilerServices;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.MyAccount
{
    public class BeneficiaryDetailsViewModel : BaseViewModel
    {
        private string _name;
        private string _connexion;
        private string _birthDate;
        private string _socialSecurityNumber;
        private string _period;
        private string _firstMutualHealth;
        private string _noemie;

        public BeneficiaryDetailsViewModel(INavigation navigation) : base(navigation)
        {
            // The beneficiary is read once here and captured by the language handler, so a later
            // change to Constants.SelectedBeneficiary does not reach this instance. Birthday and
            // StartDate are read through .Value without a check, so a null date throws from the
            // constructor.
            Beneficiary beneficiary = Constants.SelectedBeneficiary;

            Name = beneficiary.FullName;
            Connection = beneficiary.Connection;
            // Day and month are zero-padded, so 5 March 1990 becomes "05/03/1990".
            BirthDate = beneficiary.Birthday.Value.ToString("dd/MM/yyyy");
            SocialSecurityNumber = beneficiary.INSEENumber;

            // With an end date, the "[0]" and "[1]" markers in the resource text are replaced by
            // the start and end dates. Without one, the start date is appended after a space to
            // the single-date label.
            Period = beneficiary.EndDate.HasValue ? Resources["LblMembershipPeriodFromTo"].Replace("[0]", beneficiary.StartDate.Value.ToString("dd/MM/yyyy")).Replace("[1]", beneficiary.EndDate.Value.ToString("dd/MM/yyyy")) : Resources["LblMembershipPeriod"] + " " + beneficiary.StartDate.Value.ToString("dd/MM/yyyy");

            // Only the exact value "O" selects LblOther; any other value, including null, gives
            // LblIxraTia.
            FirstMutualHealth = beneficiary.ComplementaryHealth == "O" ? Resources["LblOther"] : Resources["LblIxraTia"];

            // Only "O" maps to LblYes; anything else, including null, shows LblNo.
            Noemie = beneficiary.IsNoemisation == "O" ? Resources["LblYes"] : Resources["LblNo"];

            // Unsubscribing first leaves a single handler for this instance on the
            // "ChangeLanguage" message.
            MessagingCenter.Unsubscribe<object, string>(this, "ChangeLanguage");
            MessagingCenter.Subscribe<object, string>(this, "ChangeLanguage", (sender, message) =>
            {
                // This is the same formula as in the constructor. It reads Resources again so the
                // text follows the new language, and both copies must be kept in step.
                Period = beneficiary.EndDate.HasValue 
                ? Resources["LblMembershipPeriodFromTo"].Replace("[0]", beneficiary.StartDate.Value.ToString("dd/MM/yyyy")).Replace("[1]", beneficiary.EndDate.Value.ToString("dd/MM/yyyy")) 
                : Resources["LblMembershipPeriod"] + " " + beneficiary.StartDate.Value.ToString("dd/MM/yyyy");

                FirstMutualHealth = beneficiary.ComplementaryHealth == "O" ? Resources["LblOther"] : Resources["LblIxraTia"];

                Noemie = beneficiary.IsNoemisation == "O" ? Resources["LblYes"] : Resources["LblNo"];
            });
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public string Connection
        {
            get => _connexion;
            set
            {
                _connexion = value;
                RaisePropertyChanged();
            }
        }

        public string BirthDate
        {
            get => _birthDate;
            set
            {
                _birthDate = value;
                RaisePropertyChanged();
            }
        }

        public string SocialSecurityNumber
        {
            get => _socialSecurityNumber;
            set
            {
                _socialSecurityNumber = value;
                RaisePropertyChanged();
            }
        }

        public string Period
        {
            get => _period;
            set
            {
                _period = value;
                RaisePropertyChanged();
            }
        }

        public string FirstMutualHealth
        {
            get => _firstMutualHealth;
            set
            {
                _firstMutualHealth = value;
                RaisePropertyChanged();
            }
        }

        public string Noemie
        {
            get => _noemie;
            set
            {
                _noemie = value;
                RaisePropertyChanged();
            }
        }
    }
}
