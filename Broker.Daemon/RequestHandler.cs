/*
 * Answers one request line from the pipe with one response: the envelope names the request type
 * and carries the request's own JSON as its payload. Log appends the line to the daemon's log
 * file; DataStore requests go to the key/value store. Every failure becomes a response with
 * Succeeded false and the error's message.
 */
using System.Text.Json;
using Broker.Daemon.Services.DataStore.Services.KvStoreService;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Requests.DataStore;
using Broker.DaemonLib.Responses;
using Broker.DaemonLib.Responses.DataStore;
using Broker.DaemonLib.Types;

namespace Broker.Daemon;

internal sealed class RequestHandler(IKvStore store, string logPath)
{
	private readonly SemaphoreSlim _logLock = new(1, 1);

	public async Task<ServiceResponse> Handle(string? line)
	{
		var response = new ServiceResponse();

		try
		{
			var request = JsonSerializer.Deserialize<ServiceRequest>(line ?? string.Empty)
			              ?? throw new JsonException("The request is empty.");
			response.RequestId = request.RequestId;
			var json = request.Payload?.Data ?? throw new JsonException("The request has no payload.");

			object? result = request.RequestType switch
			{
				RequestType.Ping => null,
				RequestType.Log => await Log(Read<LogRequest>(json)),
				RequestType.DataStoreGet => await Get(Read<BaseDataStoreGetRequest>(json)),
				RequestType.DataStoreSet => await Set(Read<BaseDataStoreSetRequest>(json)),
				RequestType.DataStoreDelete => await Delete(Read<BaseDataStoreDeleteRequest>(json)),
				_ => throw new NotSupportedException($"Unknown request type {request.RequestType}.")
			};

			response.Payload = result is null ? null : new PayloadData(JsonSerializer.Serialize(result, result.GetType()));
			response.Succeeded = true;
		}
		catch (Exception e)
		{
			response.Error = e.Message;
		}

		return response;
	}

	private static T Read<T>(string json)
	{
		return JsonSerializer.Deserialize<T>(json) ?? throw new JsonException($"The {typeof(T).Name} is empty.");
	}

	private async Task<LogResponse> Log(LogRequest request)
	{
		await _logLock.WaitAsync();
		try
		{
			await File.AppendAllTextAsync(logPath,
				$"{DateTimeOffset.Now:O} {request.Level} [{request.Plugin}] {request.Message}{Environment.NewLine}");
		}
		finally
		{
			_logLock.Release();
		}

		return new LogResponse();
	}

	private async Task<BaseDataStoreGetResponse> Get(BaseDataStoreGetRequest request)
	{
		var entity = await store.Get(request.Key, request.Scope)
		             ?? throw new KeyNotFoundException($"No value for key '{request.Key}' in scope '{request.Scope}'.");

		return new BaseDataStoreGetResponse
		{
			Key = entity.Key,
			Scope = entity.Scope,
			Value = entity.Value,
			IsProtected = entity.IsProtected,
			ExpiresAt = entity.ExpiresAt is { } expiresAt ? new DateTimeOffset(expiresAt.Ticks, TimeSpan.Zero) : null
		};
	}

	private async Task<BaseDataStoreSetResponse> Set(BaseDataStoreSetRequest request)
	{
		if (!await store.Set(request.Key, request.Value, request.Scope, request.IsProtected, request.ExpiresAt))
			throw new InvalidOperationException($"Failed to store key '{request.Key}' in scope '{request.Scope}'.");

		return new BaseDataStoreSetResponse();
	}

	private async Task<BaseDataStoreDeleteResponse> Delete(BaseDataStoreDeleteRequest request)
	{
		return new BaseDataStoreDeleteResponse {Deleted = await store.Delete(request.Key, request.Scope)};
	}
}
