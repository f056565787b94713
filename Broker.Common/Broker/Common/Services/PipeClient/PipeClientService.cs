/*
 * Sends one JSON request to a local daemon over a named pipe per call and turns every failure into
 * an error result instead of an exception. The public methods check or pass their request to one
 * of two Send overloads, and both go through Call. Call wraps the serialized request in an
 * envelope, connects, writes one line, reads one line back and checks the reply envelope. The
 * typed Send overload then deserializes the reply's payload into the response type. Problems are
 * written to a log file through Log.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Requests.DataStore;
using Broker.DaemonLib.Responses;
using Broker.DaemonLib.Responses.DataStore;
using Broker.DaemonLib.Types;

namespace Broker.Common.Services.PipeClient;

/// <summary>
///     Provides a concrete implementation of the <see cref="IPipeClientService" /> contract.
/// </summary>
/// <remarks>
///     This implementation currently provides basic connectivity to the Broker daemon process via a named pipe.
/// </remarks>
internal class PipeClientService : IPipeClientService
{
    /// <summary>
    /// Buffer size shared by the pipe's StreamWriter and StreamReader.
    /// </summary>
    private const int BufferSize = 4096;
    /// <summary>
    /// Limits only how long Connect waits for the pipe server; the whole request has its own limit
    /// in Call.
    /// </summary>
    private static readonly TimeSpan s_connectTimeout = TimeSpan.FromSeconds(5);

    public PipeClientService()
    {
    }

    #region Implementation of IPipeClientService

    /// <inheritdoc />
    public Task<Outcome> Ping(string plugin, CancellationToken token = default)
    {
        // The plugin is checked before any pipe work, so a bad plugin never opens a connection.
        if (!plugin.IsValid())
            return Task.FromResult(new Outcome(success: false, error: "Plugin is required."));

        var request = new PingRequest {Plugin = plugin};

        return Send(requestType: RequestType.Ping, request: request, token: token);
    }

    /// <inheritdoc />
    public Task<Outcome<LogResponse>> Log(LogRequest request, CancellationToken token = default)
    {
        return Send<LogRequest, LogResponse>(requestType: RequestType.Log, request: request, token: token);
    }

    /// <inheritdoc />
    public Task<Outcome<BaseDataStoreGetResponse>> DataStoreGet(BaseDataStoreGetRequest request,
        CancellationToken token = default)
    {
        return Send<BaseDataStoreGetRequest, BaseDataStoreGetResponse>(requestType: RequestType.DataStoreGet,
            request: request, token: token);
    }

    /// <inheritdoc />
    public Task<Outcome<BaseDataStoreSetResponse>> DataStoreSet(BaseDataStoreSetRequest request,
        CancellationToken token = default)
    {
        return Send<BaseDataStoreSetRequest, BaseDataStoreSetResponse>(requestType: RequestType.DataStoreSet,
            request: request, token: token);
    }

    /// <inheritdoc />
    public Task<Outcome<BaseDataStoreDeleteResponse>> DataStoreDelete(BaseDataStoreDeleteRequest request,
        CancellationToken token = default)
    {
        return Send<BaseDataStoreDeleteRequest, BaseDataStoreDeleteResponse>(requestType: RequestType.DataStoreDelete,
            request: request, token: token);
    }

    /// <inheritdoc />
    public async Task<Outcome> Send<TRequest>(RequestType requestType, TRequest request,
        CancellationToken token = default) where TRequest : BaseRequest
    {
        Outcome<ServiceResponse> response = await Call(requestType: requestType, request: request, token: token);

        // A failure here is a transport or envelope problem; its message is passed on as it is.
        if (!response.Success)
            return new Outcome(success: false, error: response.Error);

        // Call returns success only with a non-null response, so the null-forgiving access holds
        // here.
        ServiceResponse serviceResponse = response.Result!;

        // The daemon can answer yet report failure; that case gets the daemon's own error text.
        return !serviceResponse.Succeeded
            ? new Outcome(success: false, error: GetErrorMessage(response: serviceResponse))
            : new Outcome(success: true, error: null);
    }

    /// <inheritdoc />
    public async Task<Outcome<TResponse>> Send<TRequest, TResponse>(RequestType requestType, TRequest request,
        CancellationToken token = default)
        where TRequest : BaseRequest
        where TResponse : class
    {
        Outcome<ServiceResponse> response = await Call(requestType: requestType, request: request, token: token);

        if (!response.Success)
            return new Outcome<TResponse>(result: null, error: response.Error)!;

        ServiceResponse serviceResponse = response.Result!;

        if (!serviceResponse.Succeeded)
            return new Outcome<TResponse>(result: null, error: GetErrorMessage(response: serviceResponse))!;

        // A null Payload makes the left side null, and ?? turns that into true, so a missing
        // payload and invalid Data both end here.
        if (!serviceResponse.Payload?.Data.IsValid() ?? true)
            return new Outcome<TResponse>(result: null,
                error: $"The daemon returned no payload for {requestType}.")!;

        // Deserialize logs and returns default on a malformed payload, so the check below also
        // covers bad JSON.
        var payload = Deserialize<TResponse>(json: serviceResponse.Payload!.Data!);

        return !payload.IsValid()
            ? new Outcome<TResponse>(result: null, error: $"Failed to deserialize {typeof(TResponse).Name}.")!
            : new Outcome<TResponse>(result: payload, error: null);
    }

    #endregion

    #region Methods

    private async Task<Outcome<ServiceResponse>> Call<TRequest>(RequestType requestType, TRequest request,
        CancellationToken token) where TRequest : BaseRequest
    {
        // The extension gets a 5-second span and a condition that holds only when no debugger is
        // attached; the scope is disposed when Call returns.
        using var scope = token.ApplyTimeoutIfDefaultAndConditionMet(TimeSpan.FromSeconds(5),
            x => !Debugger.IsAttached);

        // Every later step uses the scope's token instead of the caller's.
        token = scope.Token;

        if (!request.IsValid())
            return new Outcome<ServiceResponse>(result: null, error: "Request is required.");

        var json = Serialize(request);

        if (!json.IsValid())
            return new Outcome<ServiceResponse>(result: null,
                error: $"Failed to serialize {typeof(TRequest).Name}.");

        // The request is serialized twice: first on its own, then as a string in the envelope's
        // payload.
        var envelope = new ServiceRequest
        {
            RequestType = requestType,
            Payload = new PayloadData(json)
        };

        var envelopeJson = Serialize(envelope);

        if (!envelopeJson.IsValid())
            return new Outcome<ServiceResponse>(result: null, error: "Failed to serialize the service request.");

        try
        {
            // PipeOptions.Asynchronous lets the async write and read below avoid blocking a thread
            // while waiting.
            using var pipe = new NamedPipeClientStream(".", "BrokerDaemonPipe", PipeDirection.InOut,
                PipeOptions.Asynchronous);

            // Connect catches its own exceptions, so a refused or timed-out connection shows up
            // only as false.
            if (!await Connect(pipe, token))
                return new Outcome<ServiceResponse>(result: null, error: "Failed to connect to the daemon.");

            // ReadMode can only be set on a connected pipe, so this must follow Connect. The daemon
            // uses message mode on Windows only, as other platforms have byte mode alone.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                pipe.ReadMode = PipeTransmissionMode.Message;

            // leaveOpen is true so disposing the writer does not close the pipe before the reply
            // is read; AutoFlush sends the line at once.
            using var writer = new StreamWriter(pipe, Encoding.UTF8, BufferSize, true) {AutoFlush = true};

            token.ThrowIfCancellationRequested();

            await writer.WriteLineAsync(envelopeJson);

            // detectEncodingFromByteOrderMarks is false, so the reply is always read as UTF-8.
            using var reader = new StreamReader(pipe, Encoding.UTF8, false, BufferSize, true);

            // Cancellation while waiting throws OperationCanceledException, which the first catch
            // turns into a cancelled result.
            var responseJson = await ReadLineAsync(reader, token);

            if (!responseJson.IsValid())
                return new Outcome<ServiceResponse>(result: null, error: "The daemon returned an empty response.");

            var response = Deserialize<ServiceResponse>(responseJson!);

            if (!response.IsValid())
                return new Outcome<ServiceResponse>(result: null,
                    error: "Failed to deserialize the service response.");

            // A reply that parses but has no valid RequestId still counts as a failure.
            if (!response!.RequestId.IsValid())
                return new Outcome<ServiceResponse>(result: null, error: "The daemon returned an invalid response id.");

            return new Outcome<ServiceResponse>(result: response, error: null);
        }
        catch (OperationCanceledException)
        {
            return new Outcome<ServiceResponse>(result: null, error: "Pipe request was cancelled.");
        }
        catch (TimeoutException ex)
        {
            Log($"Timed out connecting to daemon pipe for {requestType}. {ex.ToDetailedString()}");

            return new Outcome<ServiceResponse>(result: null, error: "Timed out connecting to the daemon.");
        }
        catch (IOException)
        {
            Log($"Pipe I/O failure for {requestType}");

            return new Outcome<ServiceResponse>(result: null, error: "Failed to communicate with the daemon.");
        }
        catch (Exception ex)
        {
            Log($"Unexpected pipe client failure for {requestType}. {ex.ToDetailedString()}");

            // Any other exception gives its own message as the error text.
            return new Outcome<ServiceResponse>(result: null, error: ex.Message);
        }
    }

    private static async Task<bool> Connect(NamedPipeClientStream pipe, CancellationToken token)
    {
        var success = false;
        // For example, 5 seconds gives 5000 ms for the blocking Connect call.
        var timeoutMs = (int)s_connectTimeout.TotalMilliseconds;

        try
        {
            // If the token is already cancelled, the task never starts and the outer catch leaves
            // success false.
            await Task.Run(() =>
            {
                try
                {
                    // This call blocks a worker thread for up to timeoutMs; success is set only
                    // when it returns normally.
                    pipe.Connect(timeoutMs);
                    success = true;
                }
                catch
                {
                    // Ignore.
                }
            }, token);
        }
        catch
        {
            // Ignore.
        }

        return success;
    }

    private static async Task<string?> ReadLineAsync(StreamReader reader, CancellationToken token)
    {
        var readTask = reader.ReadLineAsync();
        // A delay of -1 never ends on its own, so this task completes only when the token is
        // cancelled.
        var timeoutTask = Task.Delay(-1, token);
        var completedTask = await Task.WhenAny(readTask, timeoutTask);

        // Only cancellation can make the delay finish first, so this throws instead of returning.
        if (completedTask != readTask)
            token.ThrowIfCancellationRequested();

        return await readTask;
    }

    private string GetErrorMessage(ServiceResponse response)
    {
        // The error's ToString is used as the message when it is valid; otherwise a fixed text is
        // returned.
        return response.Error!.IsValid() ? response.Error!.ToString() : "The daemon returned an unknown error.";
    }

    /// <summary>
    /// Returns null instead of throwing, and callers treat null as a serialization failure.
    /// </summary>
    private string? Serialize<T>(T value)
    {
        try
        {
            return JsonSerializer.Serialize(value);
        }
        catch (Exception ex)
        {
            Log($"Failed to serialize {typeof(T).Name}. {ex.ToDetailedString()}");

            return null;
        }
    }

    /// <summary>
    /// Returns default for bad JSON, which for reference types is null, so callers can check it.
    /// </summary>
    private T? Deserialize<T>(string json)
    {
        try
        {
            return JsonSerializer.Deserialize<T>(json);
        }
        catch (Exception ex)
        {
            Log($"Failed to deserialize {typeof(T).Name}. {ex.ToDetailedString()}");

            return default;
        }
    }

    private void Log(string message)
    {
        // Each message is appended to one file named PipeClientService-.log in the bootstrapper's
        // log folder.
        SafeFile.AppendText(path: Path.Combine(path1: Bootstrapper.LogDir, path2: "PipeClientService-.log"),
            value: message);
    }

    #endregion
}
