/*
 * Contract for sending HTTP requests to API routes: a route, a DataSyncHttpMethod and an optional
 * JSON body go in, and the result comes back as a DataTransferHandlerResult subtype, raw bytes, or
 * a bool. tokenRequired defaults to true, and every method takes an optional cancellation token.
 */
using IxraTia.Sante.DataTransferService;
using IxraTia.Sante.Enums;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace IxraTia.Sante.Services.Interfaces
{
    public interface IDataTransferClientHelper
    {
        Task<TResult> SendClientAsync<TResult>(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, bool tokenRequired = true, CancellationToken cancellationToken = default(CancellationToken)) where TResult : DataTransferHandlerResult;

        Task<bool> SendQualarelRolesAsync(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, bool tokenRequired = true, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Calls with no type arguments resolve to this overload, because TResult in the generic
        /// overload cannot be inferred from the arguments.
        /// </summary>
        Task<byte[]> SendClientAsync(string route, DataSyncHttpMethod httpMethod, string jsonContent = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<TResult> PutClientAsync<TResult>(string route, string jsonContent, CancellationToken cancellationToken = default(CancellationToken)) where TResult : DataTransferHandlerResult;

        Task<TResult> PatchClientAsync<TResult>(string route, string jsonContent, CancellationToken cancellationToken = default(CancellationToken)) where TResult : DataTransferHandlerResult;
    }
}
