/*
 * Deserializes the account reply under "MonCompteResponse" into a tree: the member's Person, a
 * list of memberships each with its details, beneficiaries and CarteTP cards, a Statut and a
 * Capacite string. Every list property is read through SingleOrArrayConverter and stays null when
 * its key is absent. Get-only properties compute display values from the parsed fields on each
 * read: Beneficiary.Period builds a date range, RIB masks its IBAN and BIC down to the last four
 * characters, and CarteTP.IsCarteTPAvailable checks an Id prefix.
 */
using System;
using System.Collections.Generic;
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using Newtonsoft.Json;

namespace IxraTia.Sante.DTOs
{
    public class MemberInfoWebDTO : DataTransferHandlerResult
    {
        [JsonProperty(PropertyName = "MonCompteResponse")]
        public MemberInfo Data { get; set; }
    }

    public class MemberInfo
    {
        [JsonProperty(PropertyName = "Personne")]
        public Person Person { get; set; }

        [JsonProperty(PropertyName = "AdhesionsListe")]
        public MembershipsList MembershipsList { get; set; }

        [JsonProperty(PropertyName = "Statut")]
        public Statut Statut { get; set; }

        /// <summary>
        /// Filled from either "Capacite" or, through CapacitiesWithSpace, from "Capacite " with a
        /// trailing space.
        /// </summary>
        [JsonProperty(PropertyName = "Capacite")]
        public string Capacities { get; set; }

        /// <summary>
        /// Setter-only, so Json.NET can write through it but never serializes it; when both keys
        /// are present, whichever comes later in the JSON overwrites Capacities.
        /// </summary>
        [JsonProperty(PropertyName = "Capacite ")]
        public string CapacitiesWithSpace { set => Capacities = value; }
    }

    public class MembershipsList
    {
        /// <summary>
        /// A missing "Adhesion" key leaves Memberships null, so code iterating it has to test for
        /// null first.
        /// </summary>
        [JsonConverter(typeof(SingleOrArrayConverter<Membership>))]
        [JsonProperty(PropertyName = "Adhesion")]
        public List<Membership> Memberships { get; set; }
    }

    public class Membership
    {
        [JsonProperty(PropertyName = "AdhesionDetails")]
        public MembershipDetails Details { get; set; }

        [JsonProperty(PropertyName = "BeneficiairesListe")]
        public BeneficiairesListe BeneficiariesList { get; set; }

        /// <summary>
        /// Cards listed at the membership level; each Beneficiary has its own CarteTPList as well.
        /// </summary>
        [JsonProperty(PropertyName = "CarteTPListe")]
        public CarteTPList CarteTPList { get; set; }
    }

    public class BeneficiairesListe
    {
        [JsonConverter(typeof(SingleOrArrayConverter<Beneficiary>))]
        [JsonProperty(PropertyName = "Beneficiaire")]
        public List<Beneficiary> Beneficiaries { get; set; }
    }

    public class MembershipDetails
    {
        [JsonProperty(PropertyName = "IdExterne")]
        public string ExternalId { get; set; }

        [JsonProperty(PropertyName = "Etat")]
        public string State { get; set; }

        [JsonProperty(PropertyName = "IdInterne")]
        public string InternalId { get; set; }

        [JsonProperty(PropertyName = "IdInterneAdherent")]
        public string InternalMemberId { get; set; }

        [JsonProperty(PropertyName = "LibAlternative")]
        public string AlternativeName { get; set; }

        [JsonProperty(PropertyName = "LibEtablissement")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Contrat")]
        public Contract Contract { get; set; }

        [JsonProperty(PropertyName = "Produit")]
        public Product Product { get; set; }

        [JsonProperty(PropertyName = "SectionAnalytique")]
        public AnalyticalSection AnalyticalSection { get; set; }

        [JsonProperty(PropertyName = "EquipeDediee")]
        public DedicatedTeam DedicatedTeam { get; set; }
    }

    public class AnalyticalSection
    {
        [JsonProperty(PropertyName = "IDExterne")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "LibSectionAnalytique")]
        public string Name { get; set; }
    }

    public class DedicatedTeam
    {
        [JsonProperty(PropertyName = "IDInterne")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "LibEquipe")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "URLAcceo")]
        public string AcceoUrl { get; set; }
    }

    public class Contract
    {
        [JsonProperty(PropertyName = "LibContrat")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "Police")]
        public string Policy { get; set; }
    }

    public class Product
    {
        [JsonProperty(PropertyName = "LibAssureur")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Inherits Person's mapped fields and adds coverage dates, family link text and its own cards.
    /// </summary>
    public class Beneficiary : Person
    {
        [JsonProperty(PropertyName = "IDInternePersonne")]
        public string InternalId { get; set; }

        [JsonProperty(PropertyName = "NumeroINSEE")]
        public string INSEENumber { get; set; }

        [JsonProperty(PropertyName = "IndicateurNoemisation")]
        public string IsNoemisation { get; set; }

        [JsonProperty(PropertyName = "LibLienFamilial")]
        public string Connection { get; set; }

        /// <summary>
        /// Nullable, so an absent date stays null and Period leaves that part out.
        /// </summary>
        [JsonProperty(PropertyName = "DateDebutAssurance")]
        public DateTime? StartDate { get; set; }

        [JsonProperty(PropertyName = "DateFinAssurance")]
        public DateTime? EndDate { get; set; }

        [JsonProperty(PropertyName = "PremiereMutuelle")]
        public string ComplementaryHealth { get; set; }

        /// <summary>
        /// Builds the text from whichever dates exist, each written as dd/MM/yyyy: both give "Du
        /// &lt;start&gt; au &lt;end&gt;", only a start gives "Depuis le &lt;start&gt;", only an end
        /// gives " au &lt;end&gt;" with its leading space, and neither gives an empty string.
        /// </summary>
        public string Period
        {
            get
            {
                var period = "";
                if (StartDate.HasValue)
                    period += "Du " + StartDate.Value.ToString("dd/MM/yyyy");

                if (EndDate.HasValue)
                    period += " au " + EndDate.Value.ToString("dd/MM/yyyy");
                else if (StartDate.HasValue)
                    period = "Depuis le " + StartDate.Value.ToString("dd/MM/yyyy");

                return period;
            }
        }

        [JsonProperty(PropertyName = "CarteTPListe")]
        public CarteTPList CarteTPList { get; set; }
    }

    public class RIBList
    {
        [JsonConverter(typeof(SingleOrArrayConverter<RIB>))]
        [JsonProperty(PropertyName = "Rib")]
        public List<RIB> RIBs { get; set; }
    }

    public class RIB
    {
        [JsonProperty(PropertyName = "BIC")]
        public string BIC { get; set; }

        [JsonProperty(PropertyName = "IBAN")]
        public string IBAN { get; set; }

        [JsonProperty(PropertyName = "DomiciliationBancaire")]
        public string Domiciliation { get; set; }

        [JsonProperty(PropertyName = "TitulaireCompte")]
        public string Holder { get; set; }

        /// <summary>
        /// Not serialized; covers every IBAN character except the last four with X, then passes the
        /// result to StringHelper.IBANFormat. A 27-character IBAN gives 23 X followed by its last
        /// four characters; a null or shorter IBAN goes to IBANFormat unmasked.
        /// </summary>
        [JsonIgnore]
        public string FormattedIBAN
        {
            get
            {
                if (IBAN?.Length >= 4)
                {
                    string tmp = string.Empty;
                    // One X per character before the last four; a four-character IBAN gets none.
                    foreach (char c in IBAN.Substring(0, IBAN.Length - 4))
                        tmp += "X";

                    tmp += IBAN.Substring(IBAN.Length - 4, 4);

                    return StringHelper.IBANFormat(tmp);
                }
                else
                    return StringHelper.IBANFormat(IBAN);
            }
        }

        /// <summary>
        /// Same masking as FormattedIBAN but returned without further formatting: an 11-character
        /// BIC becomes 7 X plus its last four characters, while a null or shorter BIC is returned
        /// unchanged.
        /// </summary>
        [JsonIgnore]
        public string FormattedBIC
        {
            get
            {
                if (BIC?.Length >= 4)
                {
                    string tmp = string.Empty;
                    foreach (char c in BIC.Substring(0, BIC.Length - 4))
                        tmp += "X";

                    tmp += BIC.Substring(BIC.Length - 4, 4);

                    return tmp;
                }
                else
                    return BIC;
            }
        }
    }

    public class EmailAlert
    {
        [JsonProperty(PropertyName = "Indicateur")]
        public string Indicateur { get; set; }
    }

    public class Dematerialisation
    {
        [JsonProperty(PropertyName = "Indicateur")]
        public string Indicateur { get; set; }
    }

    public class CarteTPList
    {
        [JsonConverter(typeof(SingleOrArrayConverter<CarteTP>))]
        [JsonProperty(PropertyName = "CarteTP")]
        public List<CarteTP> CarteTPs { get; set; }

    }

    public class CarteTP
    {
        [JsonProperty(PropertyName = "IDCarteTP")]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "LibCarteTP")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "IDAttestation")]
        public string CertificateId { get; set; }

        /// <summary>
        /// A plain int, so it is 0 when the key is absent.
        /// </summary>
        [JsonProperty(PropertyName = "AnneeCarteTP")]
        public int CertificateYear { get; set; }

        [JsonProperty(PropertyName = "DateMECCarteTP")]
        public DateTime? DateMECCarteTP { get; set; }

        [JsonProperty(PropertyName = "DateDebut")]
        public DateTime? StartDate { get; set; }

        [JsonProperty(PropertyName = "DateFin")]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Computed on each read and kept out of JSON.
        /// </summary>
        [JsonIgnore]
        public bool IsCarteTPAvailable => CheckIfCarteTPAvailable();

        /// <summary>
        /// False for a null, empty or one-character Id; otherwise the first two characters,
        /// upper-cased, must be SP, IT, IS, CI or VI. For example, an Id starting "ci" becomes "CI"
        /// and returns true, while one starting "XA" returns false.
        /// </summary>
        private bool CheckIfCarteTPAvailable()
        {
            if (string.IsNullOrEmpty(Id))
                return false;
            else if (Id.Length < 2)
                return false;
            else
            {
                string id = Id.ToUpper().Substring(0, 2);
                if (id == "SP" || id == "IT" || id == "IS" || id == "CI" || id == "VI")
                    return true;
                else
                    return false;
            }

        }

    }
}
