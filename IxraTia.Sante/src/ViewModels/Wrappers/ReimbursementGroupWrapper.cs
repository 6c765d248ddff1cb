/*
 * Holds one payment as a group header in a grouped list. The constructor turns a Reimbursement
 * into display strings and flags. The collection itself receives the payment's act rows when the
 * view model expands it. IsDetailsVisible drives the plus/minus icon, and property changes go
 * through the class's own PropertyChanged event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Properties;
using Xamarin.Forms;

namespace IxraTia.Sante.ViewModels.Wrappers
{
    public class ReimbursementGroupWrapper : ObservableCollection<ReimbursementWrapper>, INotifyPropertyChanged
    {
        /// <summary>
        /// Copied from the payment. The view model passes it to each act row and to the selected
        /// act.
        /// </summary>
        public string ReimbursementCurrencyId { get; set; }

        public ReimbursementGroupWrapper(Reimbursement reimbursement)
        {
            Title = "";
            var resource = new LocalizedResources(typeof(SanteResources), Constants.CultureInfo);
            Beneficiary = resource["LblTo"] + " " + StringHelper.CamelCase(reimbursement.Beneficiary);
            ShortBeneficiary = reimbursement.Beneficiary;
            ValueDate = reimbursement.ValueDate;
            Date = reimbursement.ValueDate.HasValue ? $"{resource["LblPaymentOf"]} {reimbursement.ValueDate.Value.ToString("dd/MM/yyyy")}" : $"{resource["LblPayment"]}";
            EntryDate = reimbursement.EntryDate;
            // Sums the acts' payment amounts, formats them with two decimals and a comma, and
            // appends the currency in sup/small markup. EUR in any letter case becomes €. With a
            // dot-decimal culture, acts of 12.5 and 7.25 give 19,75<sup><small>€</small></sup>.
            // Any other id, such as usd, is shown as written.
            Amount = $"{reimbursement.ActsList.Acts.Sum(x => x.PaymentAmount).ToString("0.00").Replace(".", ",")}<sup><small>{(string.IsNullOrEmpty(reimbursement.CurrencyId) || reimbursement.CurrencyId.ToUpper() != "EUR" ? reimbursement.CurrencyId : "€")}</small></sup>";
            IsDetailsVisible = false;
            ActList = reimbursement.ActsList;
            var beneficiaries = new List<string>();
            // Gathers the last name of every beneficiary in every membership of the current user.
            Constants.User.Memberships.Select(x => x.BeneficiariesList).ToList().ForEach(x => beneficiaries.AddRange(x.Beneficiaries.Select(y => y.LastName)));
            // The payment counts as third-party when its beneficiary text contains none of those
            // last names. The test is an ordinal substring match, so letter case must agree.
            IsThird = !beneficiaries.Any(x => reimbursement.Beneficiary.Contains(x));
            ReimbursementCurrencyId = reimbursement.CurrencyId;
        }

        public ActsList ActList { get; set; }

        public string Title { get; set; }

        public string Beneficiary { get; set; }

        public string ShortBeneficiary { get; set; }

        public string Date { get; set; }

        public DateTime? ValueDate { get; set; }

        public string Amount { get; set; }

        public DateTime? EntryDate { get; set; }

        private bool _isThird;
        public bool IsThird
        {
            get => _isThird;
            set
            {
                _isThird = value;
                RaisePropertyChanged("IsThird");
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

        private bool _isDetailsVisible;
        public bool IsDetailsVisible
        {
            get => _isDetailsVisible;
            set
            {
                _isDetailsVisible = value;
                RaisePropertyChanged("IsDetailsVisible");
                Image = _isDetailsVisible ? ImageSource.FromFile("moins.png") : ImageSource.FromFile("plus.png");
            }
        }

        /// <summary>
        /// The class lists INotifyPropertyChanged itself, so bindings that subscribe through the
        /// interface reach this event, which only RaisePropertyChanged raises.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
