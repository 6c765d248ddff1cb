/*
 * Wraps the app's remote calls. Each public method builds a route, either as a query string or as
 * an anonymous object serialized to JSON with Newtonsoft, and sends it through one
 * IDataTransferClientHelper. It then reads the response status, where "O" means success. Results
 * mostly land in static Constants state (User, Reimbursements, Contact, partner collections,
 * Partner) or in Preferences rather than in the return value. Exceptions thrown inside the try
 * blocks are caught, stored in Constants.Exception and Constants.Status, logged, and turned into
 * null or false. Many methods read Constants.User.Memberships[0], so GetMemberInfoAsync must have
 * filled Constants.User first.
 */
using IxraTia.Sante.Commons;
using IxraTia.Sante.DTOs;
using IxraTia.Sante.Enums;
using IxraTia.Sante.Helpers;
using IxraTia.Sante.Models;
using IxraTia.Sante.Services.Interfaces;
using IxraTia.Sante.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace IxraTia.Sante.Services.DataTransferService
{
    /// <summary>
    /// Stateless apart from its helper and logger. Any state a call produces is written to the
    /// shared Constants and Preferences, so callers read results from there after awaiting.
    /// </summary>
    public class DataTransferHandlerService : IDataTransferHandlerService
    {
        /// <summary>
        /// Single transport used by every method. GET calls go through SendClientAsync, PUT through
        /// PutClientAsync, PATCH through PatchClientAsync and the JSON POSTs through
        /// SendQualarelRolesAsync.
        /// </summary>
        private readonly IDataTransferClientHelper _dataTransferClientHelper;
        /// <summary>
        /// Resolved from the Xamarin.Forms DependencyService when the instance is created, so a
        /// platform implementation must be registered by then.
        /// </summary>
        protected ILoggerService _loggerService = DependencyService.Get<ILoggerService>();

        /// <summary>
        /// The helper is created directly here instead of being passed in, so every instance of
        /// this service has its own helper.
        /// </summary>
        public DataTransferHandlerService()
        {
            _dataTransferClientHelper = new DataTransferClientHelper();
        }

        /// <summary>
        /// Sends the app version, platform and package name to /auth and returns the parsed DTO.
        /// Returns null when the call throws.
        /// </summary>
        public async Task<VersionWebDTO> GetVersionAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                // Any runtime platform other than Android is reported as "ios".
                string system = Device.RuntimePlatform == "Android" ? "android" : "ios";
                string route = "/auth?version=" + AppInfo.VersionString + "&systeme=" + system + "&bundle_id=" + AppInfo.PackageName;

                return await _dataTransferClientHelper.SendClientAsync<VersionWebDTO>(route, DataSyncHttpMethod.Get);
            }
            catch (Exception e)
            {
                // Shared failure pattern, repeated in every catch below. The exception is kept for
                // later inspection, its message is wrapped in a Statut so screens can show it like
                // a server status, and it is logged with no extra message.
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Returns true after loading the member into Constants.User and applying the member's
        /// language. Returns false when the server answers with a non-"O" status, which is stored
        /// in Constants.Status. Returns null when the response or its Data is missing, or when the
        /// call throws.
        /// </summary>
        public async Task<bool?> GetMemberInfoAsync(CancellationToken cancellationToken = default)
        {
            string route = "/moncompte?TypeUtilisateur=EXM&FiltreDonnees=1&Royaume=" + Settings.ROYAUME;
            try
            {
                MemberInfoWebDTO getMemberInfo = await _dataTransferClientHelper.SendClientAsync<MemberInfoWebDTO>(route, DataSyncHttpMethod.Get);

                if(getMemberInfo != null && getMemberInfo.Data != null)
                {
                    if (getMemberInfo.Data.Statut.Code == "O")
                    {
                        // Replaces the whole user wrapper. Memberships stays null when
                        // MembershipsList is absent, and later methods that index Memberships[0]
                        // rely on this list.
                        Constants.User = new UserWrapper
                        {
                            Person = getMemberInfo.Data.Person,
                            Memberships = getMemberInfo.Data.MembershipsList?.Memberships
                        };

                        // The language code drives three things below. "FRA" selects French, and
                        // any other value, for example "ENG", selects English ("EN" for resources,
                        // "en" for the culture message).
                        var language = getMemberInfo.Data.Person.Language;

                        Preferences.Set("language", language); // langue choisie par l'utilisateur dans les coordonnées (rubrique personnelle)
                        Constants.CultureInfo = language == "FRA" ? "FR" : "EN"; // Variable de langue (sans le C) pour appeler le bon fichier de ressources
                        MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(language == "FRA" ? "fr" : "en")); // Changement de langue de l'application (menu puis écrans)
                        MessagingCenter.Send<object, string>(this, "ChangeLanguage", "Refresh"); // Rafraichir les labels de la page Menu (labels écrit en dur)
                        // Only the first membership's URL is kept. It is null when there are no
                        // memberships.
                        var acceoUrls = getMemberInfo.Data.MembershipsList?.Memberships?.Select(x => x.Details.DedicatedTeam.AcceoUrl);
                        Preferences.Set("acceo", acceoUrls?.FirstOrDefault());
                        // True only if the comma-separated Capacities list holds "eximessagerie",
                        // compared after trimming and lower-casing. For example, "Foo,
                        // EXIMessagerie" gives true, and a null Capacities gives false.
                        Preferences.Set("msx", getMemberInfo.Data.Capacities?.Split(',').Any(x => x.ToLower().Trim() == "eximessagerie") ?? false);

                        return true;
                    }

                    Constants.Status = getMemberInfo.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Sends the two e-service choices with a PUT. Each flag becomes "A" when true and "D" when
        /// false. Returns true on "O", false with Constants.Status set on another code, and null
        /// when no status came back or the call threw.
        /// </summary>
        public async Task<bool?> SendEServicesAsync(bool isEmailNotification, bool isOn, CancellationToken cancellationToken = default)
        {
            try
            {
                var route = "/Dematerialisation";
                // IDTache is the local time as two-digit day, month, year, hour, minute and second
                // (12 characters). Two requests within the same second carry the same value.
                var parameters = new
                {
                    Entete = new
                    {
                        CodeTypeUtilisateur = "EXM",
                        Royaume = Settings.ROYAUME
                    },
                    IDDemandeur = "EXTASS",
                    IDTache = DateTime.Now.ToString("ddMMyyHHmmss"),
                    EnvoiCommuniqueAssurance = isEmailNotification ? "A" : "D",
                    PublicationReleveDispoEspace = isOn ? "A" : "D"
                };

                EServicesWebDTO result =
                    await _dataTransferClientHelper.PutClientAsync<EServicesWebDTO>(route,
                        JsonConvert.SerializeObject(parameters));
                if (result?.Data?.Statut != null)
                {
                    if (result.Data.Statut.Code == "O")
                    {
                        return true;
                    }

                    Constants.Status = result.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Can issue up to two PUTs to /Personne. The first, with code 'A', runs when any address
        /// field differs from the stored address. The second, with code 'T', runs when phone or
        /// mobile differ. Returns true when nothing changed or every request succeeded, and null on
        /// any non-"O" answer (never false). The e-mail is always taken from the stored user, not
        /// from the parameters. A null stored field compared with an empty parameter counts as a
        /// change.
        /// </summary>
        public async Task<bool?> SendAddressAsync(string address = "", string building = "",
            string complement = "", string zip = "", string city = "", string countryCode = "", string phone = "",
            string mobile = "", CancellationToken cancellationToken = default)
        {
            try
            {
                var route = "/Personne";

                if (address != Constants.User.Person.Address.First ||
                    building != Constants.User.Person.Address.Second ||
                    complement != Constants.User.Person.Address.Complement || zip != Constants.User.Person.Address.Zip ||
                    city != Constants.User.Person.Address.City ||
                    countryCode != Constants.User.Person.Address.CountryCode)
                {
                    // The body carries the full contact block, phones included, even though only
                    // the address part is meant to change. Null or empty optional fields are sent
                    // as "".
                    var addressParameters = new
                    {
                        Entete = new
                        {
                            CodeTypeUtilisateur = "EXM",
                            Royaume = Settings.ROYAUME
                        },
                        IDDemandeur = "EXTASS",
                        IDTache = DateTime.Now.ToString("ddMMyyHHmmss"),
                        CodeModificationInterneAdresseEtContact = 'A',
                        Personne = new
                        {
                            AdresseEtContact = new
                            {
                                Adresse1 = address,
                                Adresse2 = string.IsNullOrEmpty(building) ? "" : building,
                                Adresse3 = string.IsNullOrEmpty(complement) ? "" : complement,
                                CodePostal = zip,
                                Ville = city,
                                CodePays = countryCode,
                                Adresseemail = string.IsNullOrEmpty(Constants.User.Person.Address.Email)
                                    ? ""
                                    : Constants.User.Person.Address.Email,
                                NumeroTelephone = string.IsNullOrEmpty(phone) ? "" : phone,
                                NumeroTelephoneMobile = string.IsNullOrEmpty(mobile) ? "" : mobile
                            }
                        }
                    };

                    InfoContactWebDTO result =
                        await _dataTransferClientHelper.PutClientAsync<InfoContactWebDTO>(route,
                            JsonConvert.SerializeObject(addressParameters));
                    // A missing result, Data or Statut also counts as failure, in which case
                    // Constants.Status may be set to null. The phone step is then skipped.
                    if (result?.Data?.Statut?.Code != "O")
                    {
                        Constants.Status = result?.Data?.Statut;
                        return null;
                    }

                    // Storing the server's version of the address matters: the phone comparison
                    // below then runs against the updated values, so phone numbers returned by the
                    // first call can make the second call unnecessary.
                    Constants.User.Person.Address = result.Data.Person.Address;
                }

                if (phone != Constants.User.Person.Address.Phone || mobile != Constants.User.Person.Address.Mobile)
                {
                    // Same body shape as the address request. Only the modification code 'T'
                    // differs, and it marks this as a phone change.
                    var phoneParameters = new
                    {
                        Entete = new
                        {
                            CodeTypeUtilisateur = "EXM",
                            Royaume = Settings.ROYAUME
                        },
                        IDDemandeur = "EXTASS",
                        IDTache = DateTime.Now.ToString("ddMMyyHHmmss"),
                        CodeModificationInterneAdresseEtContact = 'T',
                        Personne = new
                        {
                            AdresseEtContact = new
                            {
                                Adresse1 = address,
                                Adresse2 = string.IsNullOrEmpty(building) ? "" : building,
                                Adresse3 = string.IsNullOrEmpty(complement) ? "" : complement,
                                CodePostal = zip,
                                Ville = city,
                                CodePays = countryCode,
                                Adresseemail = string.IsNullOrEmpty(Constants.User.Person.Address.Email)
                                    ? ""
                                    : Constants.User.Person.Address.Email,
                                NumeroTelephone = string.IsNullOrEmpty(phone) ? "" : phone,
                                NumeroTelephoneMobile = string.IsNullOrEmpty(mobile) ? "" : mobile
                            }
                        }
                    };

                    InfoContactWebDTO result =
                        await _dataTransferClientHelper.PutClientAsync<InfoContactWebDTO>(route,
                            JsonConvert.SerializeObject(phoneParameters));
                    if (result?.Data?.Statut?.Code != "O")
                    {
                        Constants.Status = result?.Data?.Statut;
                        return null;
                    }

                    Constants.User.Person.Address = result.Data.Person.Address;
                }

                return true;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Requests a certificate by GET. The route is built before the try, so a missing user or
        /// empty membership list throws to the caller instead of being stored in Constants.
        /// </summary>
        public async Task<bool?> SendCertificateRequestAsync(string certificateType, string iDInternePersonne,
            CancellationToken cancellationToken = default)
        {

            // certificateType is compared with the localized label for the current culture. The
            // caller must therefore pass that exact label to get "ADHERE", and any other string
            // selects "RADIE".
            var Resources = new LocalizedResources(typeof(SanteResources), Constants.CultureInfo);
            var route = "/ObtenirCertificats?TypeUtilisateur=EXM&IDDemandeur=EXTASS&IDTache=" +
                        DateTime.Now.ToString("ddMMyyHHmmss");
            // Combines the given person id with the first membership's internal id.
            route += "&IDInterne=" + iDInternePersonne + "&IDInterneAdhesion=" +
                     Constants.User.Memberships[0].Details.InternalId;
            // DateRef is today in yyyy-MM-dd form.
            route += "&CodeModelCourrier=" +
                     (certificateType == Resources["LblCertificateMembership"] ? "ADHERE" : "RADIE") +
                     "&DateRef=" + DateTime.Now.ToString("yyyy-MM-dd") + "&Royaume=" + Settings.ROYAUME;

            try
            {
                var result =
                    await _dataTransferClientHelper.SendClientAsync<CertificateRequestWebDTO>(route,
                        DataSyncHttpMethod.Get);
                if (result?.Data?.Statut != null)
                {
                    if (result.Data.Statut?.Code == "O")
                    {
                        return true;
                    }

                    Constants.Status = result.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// On "O", Constants.Reimbursements is replaced by a new collection, which is empty when
        /// the server sent none, so it is never left null after success.
        /// </summary>
        public async Task<bool?> GetReimbursementsAsync(CancellationToken cancellationToken = default)
        {
            string route = "/decompte?TypeUtilisateur=EXM&INRecdec=A&Royaume="+Settings.ROYAUME;
            try
            {
                ReimbursementWebDTO getReimbursements = await _dataTransferClientHelper.SendClientAsync<ReimbursementWebDTO>(route, DataSyncHttpMethod.Get);

                if (getReimbursements?.Data?.Statut != null)
                {
                    if (getReimbursements.Data.Statut.Code == "O")
                    {
                        if (getReimbursements.Data.ReimbursementsList?.Reimbursements?.Any() == true)
                            Constants.Reimbursements = new System.Collections.ObjectModel.ObservableCollection<Reimbursement>(getReimbursements.Data.ReimbursementsList.Reimbursements);
                        else
                            Constants.Reimbursements = new System.Collections.ObjectModel.ObservableCollection<Reimbursement>();
                        
                        return true;
                    }

                    Constants.Status = getReimbursements.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// month and year are pasted into yyyyMMdd dates, so month must be two digits. For year
        /// "2023" and month "02", DateDebut is 20230201, and DaysInMonth gives 28, so DateFin is
        /// 20230228. A one-digit month such as "2" yields a malformed date. A non-numeric value
        /// makes int.Parse throw before the try, reaching the caller.
        /// </summary>
        public async Task<bool?> GetEStatementAsync(string month, string year, CancellationToken cancellationToken = default)
        {
            string route = "/GenereReleve?TypeUtilisateur=EXM&TypeReleve=PERIODE&CodeLangue=&DateDebut="+ year + month + "01";
            route += "&DateFin="+ year + month + DateTime.DaysInMonth(int.Parse(year), int.Parse(month)).ToString();
            route += "&IDInterneBordereau=&NumeroLigneTresorerie=";
            route += "&NumeroReleve=&CanalDiffusion=P&Royaume=" + Settings.ROYAUME + "&Email=";

            try
            {
                StatementWebDTO getEStatement = await _dataTransferClientHelper.SendClientAsync<StatementWebDTO>(route, DataSyncHttpMethod.Get);

                if (getEStatement?.Data?.Statut != null)
                {
                    // Success needs both the "O" code and content. "O" with null content returns
                    // false and stores the status.
                    if (getEStatement.Data.Statut.Code == "O" && getEStatement.Data.Content != null)
                    {
                        // The statement always goes to the same eReleve.pdf in the app data
                        // folder, so each call overwrites the previous one. File.Delete does
                        // nothing when the file is absent.
                        File.Delete(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "eReleve.pdf"));
                        File.WriteAllBytes(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "eReleve.pdf"), getEStatement.Data.Content);
                        return true;
                    }

                    Constants.Status = getEStatement.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// On "O" with a Contact present, the contact goes into Constants.Contact and the method
        /// returns true. "O" without a Contact returns false with the status stored.
        /// </summary>
        public async Task<bool?> GetContactUsInfosAsync(CancellationToken cancellationToken = default)
        {
            var route = "/Contact?TypeUtilisateur=EXM&Royaume="+ Settings.ROYAUME;
            try
            {
                var result =
                    await _dataTransferClientHelper.SendClientAsync<ContactUsWebDTO>(route,
                        DataSyncHttpMethod.Get);
                if (result?.Data?.Statut != null)
                {
                    if (result.Data.Statut.Code == "O" && result.Data?.Contact != null)
                    {
                        Constants.Contact = result.Data.Contact;
                        return true;
                    }

                    Constants.Status = result.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Returns the raw bytes of the card through the byte-array overload of SendClientAsync.
        /// The certificate id is appended even when empty, and the route uses the first
        /// membership's external id.
        /// </summary>
        public async Task<byte[]> GetTPCardAsync(string certificateId, CancellationToken cancellationToken = default)
        {
            var route = "/CarteTP?IDExterne=" + Constants.User.Memberships[0].Details.ExternalId + "&Royaume="+Settings.ROYAUME+"&IDAttestation=" + certificateId;

            try
            {
                return await _dataTransferClientHelper.SendClientAsync(route, DataSyncHttpMethod.Get);
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        public async Task<byte[]> GetCourrierCarteTPAsync(string certificatId, CancellationToken cancellationToken = default)
        {
            var route = "/Courrier?IDExterne=" + Constants.User.Memberships[0].Details.ExternalId + "&Royaume=" + Settings.ROYAUME;
            // Unlike the card request, IDAttestation is only added when an id is given.
            if (!string.IsNullOrEmpty(certificatId))
                route = route + "&IDAttestation=" + certificatId;

            try
            {
                return await _dataTransferClientHelper.SendClientAsync(route, DataSyncHttpMethod.Get);
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Searches partners near a point or postal code. Returns true when at least one of the
        /// three result lists is non-empty, false when all are empty, and null on a status other
        /// than "O" or "W", on a missing status, or when the call throws.
        /// </summary>
        public async Task<bool?> GetGeolocalizationAsync(string latitude, string longitude, string zip, CancellationToken cancellationToken = default)
        {
            var route = "/GeolocalisationListe?TypeUtilisateur=EXM&CodePraticien=" + Constants.PraticianCode + "&Longitude=" + longitude + "&Latitude=" + latitude + "&Royaume=" + Settings.ROYAUME + "&CodePostal=" + zip;
            // The three collections are reset before the request, so results from an earlier
            // search never survive, even when this call fails.
            Constants.NetworkPartners = new System.Collections.ObjectModel.ObservableCollection<HealthPartner>();
            Constants.OutNetworkPartners = new System.Collections.ObjectModel.ObservableCollection<HealthPartner>();
            Constants.ExternalNetworks = new System.Collections.ObjectModel.ObservableCollection<ExternalNetwork>();

            try
            {
                GeolocalizationWebDTO getGeolocalizationResult = await _dataTransferClientHelper.SendClientAsync<GeolocalizationWebDTO>(route, DataSyncHttpMethod.Get);

                if (getGeolocalizationResult?.Data?.Statut != null)
                {
                    // "W" is treated like success, so partial results are still shown.
                    if (getGeolocalizationResult.Data.Statut.Code == "O" || getGeolocalizationResult.Data.Statut.Code == "W")
                    {
                        if (getGeolocalizationResult.Data.Networks != null && getGeolocalizationResult.Data.Networks.Any() && getGeolocalizationResult.Data.Networks.Any(x => x != null && x.Partners != null && x.Partners.Any()))
                        {

                            // Flattens the partners of every non-null network that has partners
                            // into one list, keeping network order.
                            List<HealthPartner> networkPartners = new List<HealthPartner>();
                            foreach (var network in getGeolocalizationResult.Data.Networks.Where(x => x != null && x.Partners != null && x.Partners.Any()))
                            {
                                networkPartners.AddRange(network.Partners);
                            }
                            if (networkPartners.Any())
                                Constants.NetworkPartners = new System.Collections.ObjectModel.ObservableCollection<HealthPartner>(networkPartners);
                        }

                        if (getGeolocalizationResult.Data.OutNetworks != null && getGeolocalizationResult.Data.OutNetworks.Any() && getGeolocalizationResult.Data.OutNetworks.Any(x => x != null && x.Partners != null && x.Partners.Any()))
                        {

                            List<HealthPartner> networkPartners = new List<HealthPartner>();
                            foreach (var network in getGeolocalizationResult.Data.OutNetworks.Where(x => x != null && x.Partners != null && x.Partners.Any()))
                            {
                                networkPartners.AddRange(network.Partners);
                            }
                            if (networkPartners.Any())
                                Constants.OutNetworkPartners = new System.Collections.ObjectModel.ObservableCollection<HealthPartner>(networkPartners);
                        }

                        // Keeps the Network of each entry whose Network is set. Other entries are
                        // dropped.
                        if (getGeolocalizationResult?.Data?.ExternalNetworks?.Any(x => x?.Network != null) == true)
                        {
                            Constants.ExternalNetworks = new System.Collections.ObjectModel.ObservableCollection<ExternalNetwork>(
                                getGeolocalizationResult?.Data?.ExternalNetworks?.Where(x => x?.Network != null)?.Select(x => x?.Network));
                        }

                        return Constants.NetworkPartners.Any() || Constants.OutNetworkPartners.Any() || Constants.ExternalNetworks.Any();
                    }

                    // Unlike most methods here, a rejected status returns null rather than false.
                    Constants.Status = getGeolocalizationResult.Data.Statut;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Fetches extra details for the partner already chosen in Constants.Partner, which must be
        /// set, since its network name and IDPS build the route.
        /// </summary>
        public async Task<bool?> GetGeolocalizationDetailsAsync(CancellationToken cancellationToken = default)
        {
            string route = "/GeolocalisationDetails?TypeUtilisateur=EXM" +
                                "&CodePraticien=" + Constants.PraticianCode +
                                "&PartenaireGeoloc="+ Constants.Partner.Partner.NetworkName +
                                "&IDPS=" + Constants.Partner.Partner.IDPS +
                                "&Royaume=" + Settings.ROYAUME;

            try
            {
                GeolocalizationDetailsWebDTO geolocalizationDetailsResult =
                        await _dataTransferClientHelper.SendClientAsync<GeolocalizationDetailsWebDTO>(route, DataSyncHttpMethod.Get);

                if (geolocalizationDetailsResult?.Data?.Statut != null)
                {
                    if (geolocalizationDetailsResult.Data.Statut.Code == "O")
                    {
                        // Fields are copied into the existing Constants.Partner.Partner object
                        // rather than replacing it, so views holding that object see the details.
                        // "O" without a Partner still returns true and changes nothing.
                        if(geolocalizationDetailsResult.Data.Partner != null)
                        {
                            Constants.Partner.Partner.Contact = geolocalizationDetailsResult.Data.Partner.Contact;
                            Constants.Partner.Partner.IsChildSpace = geolocalizationDetailsResult.Data.Partner.IsChildSpace;
                            Constants.Partner.Partner.IsParkingFree = geolocalizationDetailsResult.Data.Partner.IsParkingFree;
                            Constants.Partner.Partner.Schedule = geolocalizationDetailsResult.Data.Partner.Schedule;
                            Constants.Partner.Partner.IsMobilityAccess = geolocalizationDetailsResult.Data.Partner.IsMobilityAccess;
                            Constants.Partner.Partner.Optic = geolocalizationDetailsResult.Data.Partner.Optic;
                            Constants.Partner.Partner.Qualifications = geolocalizationDetailsResult.Data.Partner.Qualifications;
                        }
                        
                        return true;
                    }

                    Constants.Status = geolocalizationDetailsResult.Data.Statut;
                    return false;
                }

                return null;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Returns the inner guarantees DTO as received. No status is checked here, so the caller
        /// must inspect it. Null means no response or an exception.
        /// </summary>
        public async Task<GarantiesWebDTO> GetMesGarantiesAsync(CancellationToken cancellationToken = default)
        {
            var route = "/Garanties?TypeUtilisateur=EXM&IDInterneAdhesion=" + Constants.User.Memberships[0].Details.InternalId + "&Royaume=" + Settings.ROYAUME;

            try
            {
                GarantiesResponseWebDTO getGarantiesResult = await _dataTransferClientHelper.SendClientAsync<GarantiesResponseWebDTO>(route, DataSyncHttpMethod.Get);
                return getGarantiesResult?.GarantiesWebDTO;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Sends a language change with a PATCH. Returns the error code when the server provides
        /// one, otherwise the status code, and null when there is no status or the call throws.
        /// </summary>
        public async Task<string> SendNewLanguageAsync(string currentLanguage, string newLanguage, bool isConfirmation, CancellationToken cancellationToken = default)
        {
            try
            {
                var route = "/ModificationLangue";

                // NumeroPortable comes from the stored "oauth_login" preference, or "" when that
                // key was never set. ChoixUtilisateur is "O" for confirmation and "N" otherwise.
                var parameters = new
                {
                    Entete = new
                    {
                        CodeTypeUtilisateur = "EXM",
                        Royaume = Settings.ROYAUME
                    },
                    LangueActuelle = currentLanguage,
                    LangueNouvelle = newLanguage,
                    NumeroPortable = Preferences.Get("oauth_login", string.Empty),
                    IDInterneMembre = Constants.User.Memberships[0].Details.InternalMemberId,
                    ChoixUtilisateur = isConfirmation ? "O" : "N"
                };

                BaseStatusWebDTO languageChangeResult = await _dataTransferClientHelper.PatchClientAsync<BaseStatusWebDTO>(route, JsonConvert.SerializeObject(parameters));
                return languageChangeResult?.Statut?.CodeErreur ?? languageChangeResult?.Statut?.Code;
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return null;
            }
        }

        /// <summary>
        /// Posts {"email": value} as JSON, because the anonymous property name becomes the key.
        /// Returns the helper's boolean, or false when the call throws.
        /// </summary>
        public async Task<bool> UpdateEmailAsync(string email, CancellationToken cancellationToken = default)
        {
            try
            {
                string route = "/updatemail";
                var parameters = new
                {
                    email
                };
                return await _dataTransferClientHelper.SendQualarelRolesAsync(route, DataSyncHttpMethod.PostJson, JsonConvert.SerializeObject(parameters));
            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return false;
            }
        }

        /// <summary>
        /// Same POST path as UpdateEmailAsync but with no body. Returns false when the call throws.
        /// </summary>
        public async Task<bool> UpdateMemberAsync(CancellationToken cancellationToken = default)
        {
            try
            {
                string route = "/updatemember";
                return await _dataTransferClientHelper.SendQualarelRolesAsync(route, DataSyncHttpMethod.PostJson);

            }
            catch (Exception e)
            {
                Constants.Exception = e;
                Constants.Status = new Statut { Message = e.Message };
                _loggerService.Error(null, e);
                return false;
            }
        }
    }
}
