/*
 * Tests the client side of the daemon's named pipe by serving that pipe in the test. ServeOnce
 * accepts connections under the daemon's pipe name, reads one JSON request line per connection and
 * writes one response line back. The Log tests check the request's shape and how a failed,
 * mismatched or empty response becomes the outcome's error. The Ping test checks validation before
 * any connection is made, and the last test checks that logging falls back to the log file when
 * nothing serves the pipe.
 */
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using Broker.Common.Services.PipeClient;
using Broker.Common.Services.PipeLogger;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Responses;
using Broker.DaemonLib.Types;
using Xunit;

namespace Broker.Common.Tests;

public class PipeTests
{
    /// <summary>
    /// Plays the daemon until the request of the plug-in "tests" came: reads each line and answers
    /// it, that request with the line the test builds (other loggers of the process may call too).
    /// </summary>
    private static async Task<ServiceRequest> ServeOnce(Func<ServiceRequest, ServiceResponse> answer)
    {
        while (true)
        {
            // One instance in byte mode: each connection carries one request line and one response
            // line, and the server is disposed and created anew for the next connection.
            using var server = new NamedPipeServerStream("BrokerDaemonPipe", PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            await server.WaitForConnectionAsync();
            var line = await new StreamReader(server, Encoding.UTF8).ReadLineAsync();
            // A client that connects and closes without sending anything yields null, and the loop
            // waits for the next connection.
            if (line == null)
                continue;

            var request = JsonSerializer.Deserialize<ServiceRequest>(line)!;
            // This test's requests are recognised by a substring of the payload's JSON, which
            // needs the property name and value serialized with no space between them.
            var ours = request.Payload?.Data?.Contains("\"Plugin\":\"tests\"") == true;
            // Requests from other callers get a generic success, so they are answered while the
            // test keeps waiting for its own.
            var response = ours ? answer(request) : new ServiceResponse { RequestId = request.RequestId, Succeeded = true, Payload = new PayloadData("{}") };
            // UTF8Encoding(false) writes no byte order mark, and AutoFlush sends the line out
            // before the server is disposed.
            await new StreamWriter(server, new UTF8Encoding(false)) { AutoFlush = true }.WriteLineAsync(JsonSerializer.Serialize(response));
            if (ours)
                return request;
        }
    }

    [Fact]
    public async Task Log_SendsTheRequestToTheDaemonAndReadsItsAnswer()
    {
        var served = Task.Run(() => ServeOnce(x => new ServiceResponse { RequestId = x.RequestId, Succeeded = true, Payload = new PayloadData("{}") }));
        var logRequest = new LogRequest { Plugin = "tests", Level = LogLevel.Warning, Message = new MessageData("disk low") };

        var outcome = await new PipeClientService().Log(logRequest);

        Assert.True(outcome.Success, outcome.Error);
        var request = await served;
        Assert.Equal(RequestType.Log, request.RequestType);
        // The payload's Data is itself the LogRequest serialized as a JSON string, so it is
        // deserialized a second time.
        var sent = JsonSerializer.Deserialize<LogRequest>(request.Payload!.Data!)!;
        Assert.Equal(("tests", LogLevel.Warning, "disk low"), (sent.Plugin, sent.Level, sent.Message!.Text));
    }

    /// <summary>
    /// Each row pairs a daemon answer with the exact error the client must report: the daemon's own
    /// error text, a Guid.Empty response id that cannot match the request, and a success with no
    /// payload.
    /// </summary>
    public static TheoryData<Func<ServiceRequest, ServiceResponse>, string> DaemonFailures => new()
    {
        { x => new ServiceResponse { RequestId = x.RequestId, Succeeded = false, Error = "store is read-only" }, "store is read-only" },
        { x => new ServiceResponse { RequestId = Guid.Empty, Succeeded = true, Payload = new PayloadData("{}") }, "The daemon returned an invalid response id." },
        { x => new ServiceResponse { RequestId = x.RequestId, Succeeded = true }, "The daemon returned no payload for Log." },
    };

    [Theory]
    [MemberData(nameof(DaemonFailures))]
    public async Task Log_TurnsADaemonFailureIntoItsError(Func<ServiceRequest, ServiceResponse> answer, string error)
    {
        var served = Task.Run(() => ServeOnce(answer));

        var outcome = await new PipeClientService().Log(new LogRequest { Plugin = "tests", Message = new MessageData("x") });

        // The server task is awaited so the answer was really served before the outcome is
        // checked.
        await served;
        Assert.False(outcome.Success);
        Assert.Equal(error, outcome.Error);
    }

    [Fact]
    public async Task Ping_WithoutPlugin_FailsBeforeConnecting()
    {
        // An empty plug-in name fails validation, so no server is needed for this test.
        var outcome = await new PipeClientService().Ping("");

        Assert.Equal((false, "Plugin is required."), (outcome.Success, outcome.Error));
    }

    [Fact]
    public async Task LogPipeService_WithoutDaemon_WritesToTheLogFile()
    {
        var text = "no daemon " + Guid.NewGuid();
        var file = Path.Combine(Bootstrapper.LogDir, "LogPipeService-.log");

        new LogPipeService<PipeTests>(new PipeClientService()).LogWarning(text);

        // Polls up to 150 times at 100 ms, about 15 seconds, because the file does not yet hold
        // the text when LogWarning returns.
        for (var i = 0; i < 150 && !(File.Exists(file) && File.ReadAllText(file).Contains(text)); i++)
            await Task.Delay(100);
        Assert.Contains(text, File.ReadAllText(file));
    }
}
