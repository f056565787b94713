/*
 * Listens on the pipe the plug-ins' PipeClientService connects to, and answers each request line
 * with one JSON response line. Every connection is served on its own task while the next one is
 * awaited.
 */
using System.IO.Pipes;
using System.Text;
using System.Text.Json;

namespace Broker.Daemon;

internal sealed class PipeServer(RequestHandler handler)
{
	public const string PipeName = "BrokerDaemonPipe";

	public async Task Listen(CancellationToken token)
	{
		while (true)
		{
			// The plug-ins read in message mode on Windows; other systems only have byte mode.
			var pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
				OperatingSystem.IsWindows() ? PipeTransmissionMode.Message : PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
			try
			{
				await pipe.WaitForConnectionAsync(token);
			}
			catch
			{
				await pipe.DisposeAsync();
				throw;
			}

			_ = Serve(pipe);
		}
	}

	private async Task Serve(NamedPipeServerStream pipe)
	{
		await using (pipe)
		{
			try
			{
				using var reader = new StreamReader(pipe, Encoding.UTF8, true, 4096, true);
				// No byte order mark: the client reads the reply as UTF-8 without detecting one.
				await using var writer = new StreamWriter(pipe, new UTF8Encoding(false), 4096, true) {AutoFlush = true};

				while (await reader.ReadLineAsync() is { } line)
				{
					await writer.WriteLineAsync(JsonSerializer.Serialize(await handler.Handle(line)));
				}
			}
			catch (IOException)
			{
				// The client went away.
			}
		}
	}
}
