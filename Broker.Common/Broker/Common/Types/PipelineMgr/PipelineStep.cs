/*
 * Runs one async transform on a background task, reading items from its input channel and writing
 * each result to the next. Items are handled one at a time in arrival order, so a slow Func holds
 * back the rest. However the loop ends, the writer is completed, which lets the next step or the
 * Pipeline reader see the stream end.
 */
using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Broker.Common.Types.PipelineMgr;

public sealed class PipelineStep<TIn, TOut>
{
    public PipelineStep(Func<TIn, CancellationToken, Task<TOut>> func, int capacity = 0)
    {
        Func = func;
        Capacity = capacity;
    }

    public Func<TIn, CancellationToken, Task<TOut>> Func { get; }
    public int Capacity { get; }

    public Type OutputType => typeof(TOut);

    public void Start(
        ChannelReader<TIn> reader,
        ChannelWriter<TOut> writer,
        CancellationToken token
    )
    {
        Task.Run(async () =>
        {
            // An upstream error arrives as an exception from WaitToReadAsync; the general catch
            // then completes this writer with it, passing it down the chain.
            try
            {
                // block until more data
                while (await reader.WaitToReadAsync(token))
                {
                    // non-blocking drain
                    while (reader.TryRead(out var item))
                    {
                        TOut result;
                        try
                        {
                            // A failing item is dropped with no result written, so the output can
                            // hold fewer items than the input.
                            result = await Func(item, token);
                        }
                        catch (Exception) when (!token.IsCancellationRequested)
                        {
                            // skip the failing item, keep the step running
                            continue;
                        }
                        // Waits when the output channel has no room, which holds back this step.
                        await writer.WriteAsync(result, token);
                    }
                }
            }
            catch (OperationCanceledException) when (token.IsCancellationRequested)
            {
                // cancellation ends the step normally
            }
            catch (Exception ex)
            {
                // complete the output with the error so downstream readers observe it
                writer.TryComplete(ex);
            }
            finally
            {
                // After the error path, TryComplete returns false here, so the stored error is
                // kept.
                writer.TryComplete();
            }
        }, token);
    }
}
