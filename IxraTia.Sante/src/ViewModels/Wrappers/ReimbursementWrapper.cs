/*
 * Turns one act of a payment into a row for the expanded payment list. The row holds a formatted
 * date and amount, a beneficiary label with inline markup, the act's name and an icon chosen from
 * the act's family code. Every property raises a change notification. ReimbursementCurrencyId is
 * not set here; the reimbursements view model fills it in when the row is selected.
 */
using System.Globalization;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Properties;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class ReimbursementWrapper : BaseRaiseEvent
    {
        /// <summary>
        /// reimbursementCurrencyId only shapes the Amount text; the row's own
        /// ReimbursementCurrencyId is left unset.
        /// </summary>
        public ReimbursementWrapper(Act act, string reimbursementCurrencyId)
        {
            var resource = new LocalizedResources(typeof(SanteResources), Constants.CultureInfo);
            Act = act;
            // act.Date must have a value; a missing date makes .Value throw before the row exists.
            Date = act.Date.Value.ToString("dd/MM/yyyy");
            // Uses the same format as the group total. For 8.5 and EUR, with a dot-decimal
            // culture, the text is 8,50<sup><small>€</small></sup>. Any other id is shown as
            // passed, and a null or empty id shows nothing after the number.
            Amount = $"{act.PaymentAmount.ToString("0.00").Replace(".", ",")}<sup><small>{(string.IsNullOrEmpty(reimbursementCurrencyId) || reimbursementCurrencyId.ToUpper() != "EUR" ? reimbursementCurrencyId : "€")}</small></sup>";

            var beneficiaryText = new FormattedString();

            beneficiaryText.Spans.Add(new Span
            {
                Text = resource["LblBeneficiary"]
            });

            beneficiaryText.Spans.Add(new Span
            {
                Text = $" -> <i>{StringHelper.CamelCase(act.BeneficiaryFirstName)}</i>",
                ForegroundColor = Constants.DarkBlue,
                FontAttributes = FontAttributes.Bold
            });

            // Builds one markup string: the label, then the beneficiary's first name in italics
            // inside a colored font tag, for the view to render.
            Beneficiary = $"{resource["LblBeneficiary"]} <font color='#03305d'>-> <i>{StringHelper.CamelCase(act.BeneficiaryFirstName)}</i></font>";
            ActType = act.Name;

            // Maps each of the thirteen listed family codes to its icon by exact, case-sensitive
            // match. Any other code, null included, falls to default and gets the same icon as
            // AUTR.
            switch (act.FamilyId)
            {
                case "AUTR":
                    Image = ImageSource.FromFile("autre.png");
                    break;
                case "PHAR":
                    Image = ImageSource.FromFile("pharmacie.png");
                    break;
                case "OPTI":
                    Image = ImageSource.FromFile("opticien.png");
                    break;
                case "CHRF":
                    Image = ImageSource.FromFile("chirurgierefractive.png");
                    break;
                case "DENT":
                    Image = ImageSource.FromFile("dentiste.png");
                    break;   
                 case "IMPL":
                    Image = ImageSource.FromFile("implantologiedentaire.png");
                    break;                    
               case "HOSP":
                    Image = ImageSource.FromFile("hospitalisation.png");
                    break;                    
               case "AUDI":
                    Image = ImageSource.FromFile("audioprothese.png");
                    break;                    
               case "AUXI":
                    Image = ImageSource.FromFile("auxiliaires.png");
                    break;                       
               case "LABO":
                    Image = ImageSource.FromFile("laboratoire.png");
                    break;                    
               case "RADL":
                    Image = ImageSource.FromFile("radiologie.png");
                    break;                    
               case "INFI":
                    Image = ImageSource.FromFile("infirmiers.png");
                    break;                    
               case "KINE":
                    Image = ImageSource.FromFile("kine.png");
                    break;
                default:
                    Image = ImageSource.FromFile("autre.png");
                    break;
            }
        }

        private ImageSource _image;
        public ImageSource Image
        {
            get => _image;
            set
            {
                _image = value;
                RaisePropertyChanged("Image");
            }
        }

        private string _date;
        public string Date
        { 
            get => _date;
            set
            {
                _date = value;
                RaisePropertyChanged("Date");
            }
        }

        private string _amount;
        public string Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                RaisePropertyChanged("Amount");
            }
        }

        private string _beneficiary;
        public string Beneficiary
        {
            get => _beneficiary;
            set
            {
                _beneficiary = value;
                RaisePropertyChanged("Beneficiary");
            }
        }

        private string _actType;
        public string ActType
        {
            get => _actType;
            set
            {
                _actType = value;
                RaisePropertyChanged("ActType");
            }
        }

        private Act _act;
        public Act Act
        {
            get => _act;
            set
            {
                _act = value;
                RaisePropertyChanged("Act");
            }
        }

        /// <summary>
        /// The reimbursements view model sets this from the group that contains this row, before
        /// navigating to the act's details.
        /// </summary>
        public string ReimbursementCurrencyId { get; set; }
    }
}
