/*
 * Declares request/response calls for logging, ping, data store get, set and delete, and generic
 * Send overloads keyed by RequestType. Each result is wrapped in an Outcome. Every call takes an
 * optional CancellationToken whose default is never canceled.
 */
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Types;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Requests.DataStore;
using Broker.DaemonLib.Responses;
using Broker.DaemonLib.Responses.DataStore;
using Broker.DaemonLib.Types;

namespace Broker.Common.Services.PipeClient
{
    public interface IPipeClientService
    {
        Task<Outcome<LogResponse>> Log(LogRequest request, CancellationToken token = new CancellationToken());

        Task<Outcome> Ping(string plugin, CancellationToken token = new CancellationToken());

        Task<Outcome<BaseDataStoreGetResponse>> DataStoreGet(BaseDataStoreGetRequest request, CancellationToken token = default);

        Task<Outcome<BaseDataStoreSetResponse>> DataStoreSet(BaseDataStoreSetRequest request, CancellationToken token = default);

        Task<Outcome<BaseDataStoreDeleteResponse>> DataStoreDelete(BaseDataStoreDeleteRequest request, CancellationToken token = default);

        /// <summary>
        /// Use this overload when a typed response body is expected; TResponse must be a reference
        /// type, while the other Send overload returns a bare Outcome.
        /// </summary>
        Task<Outcome<TResponse>> Send <TRequest, TResponse>(RequestType requestType, TRequest request, CancellationToken token = new CancellationToken()) where TRequest : BaseRequest where TResponse : class;

        Task<Outcome> Send<TRequest>(RequestType requestType, TRequest request, CancellationToken token = new CancellationToken()) where TRequest : BaseRequest;
    }
}
