/*
 * Exposes the two ends of a built channel chain: items go into the entry channel and results come
 * out of the last step's channel. The async send and read calls honour the pipeline token, while
 * the Try variants return at once. RunAutonomously instead feeds every result to a callback, and
 * it competes with ReadAsync and TryRead for the same items.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Broker.Common.Extensions;

namespace Broker.Common.Types.PipelineMgr;

public sealed class Pipeline<TIn, TOut>
{
    private readonly Channel<TIn> _input;
    private readonly Channel<TOut> _output;

    internal Pipeline(Channel<TIn> input, Channel<TOut> output, CancellationToken token)
    {
        _input = input;
        _output = output;
        Token = token;
    }

    public CancellationToken Token { get; }

    public ValueTask SendAsync(TIn item) => _input.Writer.WriteAsync(item, Token);
    public bool TrySend(TIn item) => _input.Writer.TryWrite(item);

    public ValueTask<TOut> ReadAsync() => _output.Reader.ReadAsync(Token);
    public bool TryRead(out TOut item) => _output.Reader.TryRead(out item);

    public void RunAutonomously(Func<TOut, Task> finalAction)
    {
        // A null callback becomes a no-op, so results are still drained and discarded.
        finalAction ??= _ => Task.CompletedTask;

        Task.Run(async () =>
        {
            try
            {
                // block for next read
                while (await _output.Reader.WaitToReadAsync(Token))
                {
                    // drain
                    while (_output.Reader.TryRead(out var item))
                    {
                        // A callback failure is skipped only while the token is live; after
                        // cancellation it reaches the outer catch and ends the loop, as does an
                        // error the last step completed its channel with.
                        try
                        {
                            await finalAction(item).IgnoreContext();
                        }
                        catch (Exception) when (!Token.IsCancellationRequested)
                        {
                            // swallow per item, keep consuming
                        }
                    }
                }
            }
            catch
            {
                // swallow
            }
        }, Token);
    }
}
