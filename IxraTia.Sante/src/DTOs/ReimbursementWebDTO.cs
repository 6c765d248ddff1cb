/*
 * Deserializes the "RechercheDecompteResponse" JSON into reimbursement statements, each holding a
 * list of acts with their amounts and currencies. Amounts arrive as strings and are kept in the
 * Str properties. The JsonIgnore decimal properties parse those strings again on every read
 * through GetDecimal, so nothing is cached and an unparsable amount shows as zero rather than
 * throwing. Currency labels pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using Newtonsoft.Json;
using SQLite;

namespace IxraTia.Sante.DTOs
{
    public class ReimbursementWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "RechercheDecompteResponse")]
        public ReimbursementsDetails Data { get; set; }
    }

    public class ReimbursementsDetails
    {
        [JsonProperty(PropertyName = "DecompteListe")]
        public ReimbursementsList ReimbursementsList { get; set; }

        [JsonProperty(PropertyName = "Statut")]
        public Statut Statut { get; set; }
    }

    public class ReimbursementsList
    {
        /// <summary>
        /// The statement list and each act list use SingleOrArrayConverter; an absent key leaves
        /// the list null.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<Reimbursement>))]
        [JsonProperty(PropertyName = "Decompte")]
        public List<Reimbursement> Reimbursements { get; set; }
    }

    public class Reimbursement
    {
        /// <summary>
        /// Dates are nullable, so an absent date stays null.
        /// </summary>
        [JsonProperty(PropertyName = "DateSaisie")]
        public DateTime? EntryDate { get; set; }

        [JsonProperty(PropertyName = "EtatDecompte")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "Beneficiaire")]
        public string Beneficiary { get; set; }

        [JsonProperty(PropertyName = "DateValeur")]
        public DateTime? ValueDate { get; set; }

        [JsonProperty(PropertyName = "ActeListe")]
        public ActsList ActsList { get; set; }

        /// <summary>
        /// Statement currency id and label are strings, separate from the per-act currencies below.
        /// </summary>
        [JsonProperty(PropertyName = "IDExterneDevise")]
        public string CurrencyId { get; set; }

        [JsonProperty(PropertyName = "LibDevise")]
        public string CurrencyName { get; set; }
    }

    public class ActsList
    {
        [JsonProperty(PropertyName = "Acte")]
        [JsonConverter(typeof(SingleOrArrayConverter<Act>))]
        public List<Act> Acts { get; set; }
    }

    public class Act
    {
        /// <summary>
        /// Each act names its beneficiary by last and first name, while Reimbursement.Beneficiary
        /// is a single string.
        /// </summary>
        [JsonProperty(PropertyName = "Nom")]
        public string BeneficiaryLastName { get; set; }

        [JsonProperty(PropertyName = "Prenom")]
        public string BeneficiaryFirstName { get; set; }

        [JsonProperty(PropertyName = "DateActe")]
        public DateTime? Date { get; set; }

        [JsonProperty(PropertyName = "LibActe")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "IDExterneDeviseFraisReels")]
        public string RealCostsCurrencyId { get; set; }

        [JsonProperty(PropertyName = "IDExterneDevisePreMutuelle")]
        public string FirstComplementaryCurrencyId { get; set; }

        [JsonProperty(PropertyName = "LibDevisePreMutuelle")]
        public string FirstComplementaryCurrencyName { get; set; }

        [JsonProperty(PropertyName = "IDExterneFamilleAppliMobile")]
        public string FamilyId { get; set; }

        [JsonProperty(PropertyName = "LibFamilleAppliMobile")]
        public string FamilyName { get; set; }

        /// <summary>
        /// Raw amount text as received; RealCostsAmount is its parsed form.
        /// </summary>
        [JsonProperty(PropertyName = "MontantFraisReels")]
        public string RealCostsAmountStr { get; set; }

        [JsonIgnore]
        public decimal RealCostsAmount
        {
            get { return GetDecimal(RealCostsAmountStr); }
        }

        [JsonProperty(PropertyName = "MontantReglement")]
        public string PaymentAmountStr { get; set; }

        [JsonIgnore]
        public decimal PaymentAmount
        {
            get { return GetDecimal(PaymentAmountStr); }
        }

        [JsonProperty(PropertyName = "LibDeviseFraisReels")]
        public string RealCostsCurrencyNameStr { get; set; }

        /// <summary>
        /// The currency label as it comes.
        /// </summary>
        [JsonIgnore]
        public string RealCostsCurrencyName
        {
            get { return RealCostsCurrencyNameStr; }
        }
        [JsonProperty(PropertyName = "MontantSecuSociale")]
        public string SocialSecurityAmountStr { get; set; }

        [JsonIgnore]
        public decimal SocialSecurityAmount
        {
            get { return GetDecimal(SocialSecurityAmountStr); }
        }

        [JsonProperty(PropertyName = "MontantPreMutuelle")]
        public string FirstComplementaryAmountStr { get; set; }

        [JsonIgnore]
        public decimal FirstComplementaryAmount
        {
            get { return GetDecimal(FirstComplementaryAmountStr); }
        }

        /// <summary>
        /// Turns every dot into a comma and parses with the fr-FR culture, whose decimal separator
        /// is the comma: "12.50" becomes "12,50" and yields 12.50. Null or empty text returns zero
        /// before parsing. Failed parsing also yields zero because TryParse sets result to 0 on
        /// failure, so both branches return the same variable.
        /// </summary>
        private decimal GetDecimal(string amount)
        {
            decimal result = default;

            if (string.IsNullOrEmpty(amount))
                return decimal.Zero;

            // NumberStyles.Number also allows a leading or trailing sign and surrounding white
            // space.
            if (decimal.TryParse(amount.Replace(".", ","), NumberStyles.Number, CultureInfo.CreateSpecificCulture("fr-FR"), out result))
                return result;
            else
                return result;
        }
    }
}
