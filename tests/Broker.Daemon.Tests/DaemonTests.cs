/*
 * Drives the daemon's RequestHandler directly with JSON envelopes, and once over the real named
 * pipe, against a SQLite-backed key-value store and a log file in a new temp folder. Envelope
 * wraps a request the way the client does, Send hands it to the handler, and Payload unpacks the
 * JSON string held in the response's data. Dispose clears the SQLite pools so the database file is
 * released before its folder is deleted.
 */
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using Broker.Daemon;
using Broker.Daemon.Services.DataStore.Services.KvStoreService;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Requests.DataStore;
using Broker.DaemonLib.Responses;
using Broker.DaemonLib.Responses.DataStore;
using Broker.DaemonLib.Types;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Broker.Daemon.Tests;

public sealed class DaemonTests : IDisposable
{
	/// <summary>
	/// xUnit creates a new class instance for each test, so each test gets its own folder, database
	/// and log.
	/// </summary>
	private readonly string _dir = Directory.CreateTempSubdirectory("daemon-tests").FullName;
	private readonly EfKvStore _store;
	private readonly RequestHandler _handler;

	public DaemonTests()
	{
		_store = Program.CreateStore(Path.Combine(_dir, "test.db"), NullLoggerFactory.Instance);
		_handler = new RequestHandler(_store, Path.Combine(_dir, "test.log"));
	}

	public void Dispose()
	{
		// Pooled connections can keep the database file open, which would make the folder delete
		// fail.
		SqliteConnection.ClearAllPools();
		Directory.Delete(_dir, true);
	}

	// Builds the envelope as PipeClientService does: the request's JSON as the payload's string.
	private static string Envelope<T>(RequestType type, T request, Guid? id = null) =>
		JsonSerializer.Serialize(new ServiceRequest
		{
			RequestId = id ?? Guid.NewGuid(), RequestType = type, Payload = new PayloadData(JsonSerializer.Serialize(request))
		});

	private Task<ServiceResponse> Send<T>(RequestType type, T request) => _handler.Handle(Envelope(type, request));

	private static T Payload<T>(ServiceResponse response) => JsonSerializer.Deserialize<T>(response.Payload!.Data!)!;

	[Fact]
	public async Task Log_request_lands_in_the_log()
	{
		var response = await Send(RequestType.Log,
			new LogRequest {Plugin = "Tests", Level = LogLevel.Error, Message = new MessageData("disk full", "IOException")});

		Assert.True(response.Succeeded, response.Error);
		Assert.NotNull(Payload<LogResponse>(response));
		// Expected line layout: the level, the plug-in in brackets, then the message.
		Assert.Contains("Error [Tests] disk full", await File.ReadAllTextAsync(Path.Combine(_dir, "test.log")));
	}

	[Fact]
	public async Task Set_get_and_delete_a_key_in_a_scope()
	{
		// The key is sent with surrounding spaces, and the later get by "cam1" finds it, so keys
		// are stored trimmed.
		Assert.True((await Send(RequestType.DataStoreSet, new BaseDataStoreSetRequest {Key = " cam1 ", Scope = "views", Value = "v1"})).Succeeded);

		var got = await Send(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "cam1", Scope = "views"});
		Assert.Equal("v1", Payload<BaseDataStoreGetResponse>(got).Value);
		// The same key without the scope is not found, so scopes keep keys apart; a missing key
		// comes back as a failed response.
		Assert.False((await Send(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "cam1"})).Succeeded);

		var deleted = await Send(RequestType.DataStoreDelete, new BaseDataStoreDeleteRequest {Key = "cam1", Scope = "views"});
		Assert.True(Payload<BaseDataStoreDeleteResponse>(deleted).Deleted);
		Assert.False((await Send(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "cam1", Scope = "views"})).Succeeded);
	}

	[Fact]
	public async Task Expired_key_is_hidden_and_cleaned()
	{
		// The expired key is hidden from gets at once, before any cleanup has run.
		await Send(RequestType.DataStoreSet, new BaseDataStoreSetRequest {Key = "old", Value = "x", ExpiresAt = DateTimeOffset.Now.AddMinutes(-1)});
		await Send(RequestType.DataStoreSet, new BaseDataStoreSetRequest {Key = "new", Value = "y", ExpiresAt = DateTimeOffset.Now.AddHours(1)});

		Assert.False((await Send(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "old"})).Succeeded);
		// Cleanup removes only the single expired row, and a second run finds nothing left to
		// remove.
		Assert.Equal(1, await _store.CleanupExpired(10, CancellationToken.None));
		Assert.Equal(0, await _store.CleanupExpired(10, CancellationToken.None));
		Assert.True((await Send(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "new"})).Succeeded);
	}

	/// <summary>
	/// The rows are text that is not JSON, an envelope without a payload, an unknown request type,
	/// and a known type whose payload holds only a Key.
	/// </summary>
	[Theory]
	[InlineData("not json")]
	[InlineData("{\"RequestType\":1}")]
	[InlineData("{\"RequestType\":99,\"Payload\":{\"Data\":\"{}\"}}")]
	[InlineData("{\"RequestType\":3,\"Payload\":{\"Data\":\"{\\\"Key\\\":\\\"k\\\"}\"}}")]
	public async Task Malformed_request_gets_an_error_response(string line)
	{
		// Each row must come back as a failed response with an error message, not as an exception.
		var response = await _handler.Handle(line);

		Assert.False(response.Succeeded);
		Assert.False(string.IsNullOrWhiteSpace(response.Error));
	}

	[Fact]
	public async Task Client_protocol_round_trip_over_the_pipe()
	{
		await _store.Set("cam1", "v1", "views");
		using var cancellation = new CancellationTokenSource();
		// Listen keeps serving until the token is cancelled.
		var listening = new PipeServer(_handler).Listen(cancellation.Token);

		// One UTF-8 line (with byte order mark) each way per connection, as PipeClientService sends it.
		await using (var pipe = new NamedPipeClientStream(".", PipeServer.PipeName, PipeDirection.InOut, PipeOptions.Asynchronous))
		{
			// Waits at most five seconds for the server's pipe to accept.
			await pipe.ConnectAsync(5000);
			// The leave-open flags let the writer and reader share the pipe without closing it;
			// the pipe is closed by its own using.
			using var writer = new StreamWriter(pipe, Encoding.UTF8, 4096, true) {AutoFlush = true};
			using var reader = new StreamReader(pipe, Encoding.UTF8, false, 4096, true);
			var id = Guid.NewGuid();

			await writer.WriteLineAsync(Envelope(RequestType.DataStoreGet, new BaseDataStoreGetRequest {Key = "cam1", Scope = "views"}, id));
			// The response id must echo the request id, so the client can match an answer to its
			// request.
			var response = JsonSerializer.Deserialize<ServiceResponse>((await reader.ReadLineAsync())!)!;

			Assert.Equal(id, response.RequestId);
			Assert.Equal("v1", Payload<BaseDataStoreGetResponse>(response).Value);
		}

		cancellation.Cancel();
		// Cancelling ends the listen loop with an OperationCanceledException or a type derived
		// from it.
		await Assert.ThrowsAnyAsync<OperationCanceledException>(() => listening);
	}
}
