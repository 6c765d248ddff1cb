/*
 * Contract for the app's API calls, one method per feature. Most return a nullable bool instead of
 * the fetched data, so callers must handle three states: true, false and null. The version and
 * guarantees calls return DTOs, the two card and letter calls return raw bytes, the language call
 * returns a string, and every method takes an optional cancellation token.
 */
using IxraTia.Sante.DTOs;
using System.Threading;
using System.Threading.Tasks;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface IDataTransferHandlerService
    {
        Task<VersionWebDTO> GetVersionAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> GetMemberInfoAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> GetReimbursementsAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> GetContactUsInfosAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> SendEServicesAsync(bool isEmailNotification, bool isOn, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// All eight address parts are strings taken by position, so swapping two still compiles;
        /// named arguments keep them in place.
        /// </summary>
        Task<bool?> SendAddressAsync(string address, string building, string complement, string zip, string city, string countryCode, string phone, string mobile, CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> SendCertificateRequestAsync(string certificateType, string iDInternePersonne, CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> GetEStatementAsync(string month, string year, CancellationToken cancellationToken = default(CancellationToken));

        Task<byte[]> GetTPCardAsync(string certificateId, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Coordinates travel as strings, so the caller chooses their format, including the decimal
        /// separator used by the current culture.
        /// </summary>
        Task<bool?> GetGeolocalizationAsync(string latitude, string longitude, string zip, CancellationToken cancellationToken = default(CancellationToken));

        Task<bool?> GetGeolocalizationDetailsAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<GarantiesWebDTO> GetMesGarantiesAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<byte[]> GetCourrierCarteTPAsync(string certificatId, CancellationToken cancellationToken = default(CancellationToken));

        Task<string> SendNewLanguageAsync(string currentLanguage, string newLanguage, bool isConfirmation, CancellationToken cancellationToken = default(CancellationToken));
    }
}
