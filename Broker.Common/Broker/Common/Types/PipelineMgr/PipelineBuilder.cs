/*
 * Assembles a typed chain of async steps joined by channels. Each Step call appends to one shared
 * list and returns a builder typed by the new output, so the types follow the chain while the list
 * stores steps as object. Build then makes an entry channel plus one channel per step and starts
 * every step between its two neighbouring channels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Broker.Common.Types.PipelineMgr;

public sealed class PipelineBuilder<TIn, TOut>
{
    private readonly List<object> _steps = new();  // generic type erase via object

    public static PipelineBuilder<TIn, TIn> Start() => new(); // identity first step

    private PipelineBuilder() { }
    private PipelineBuilder(List<object> steps) => _steps = steps;

    public PipelineBuilder<TIn, TNext> Step<TNext>(
        Func<TOut, CancellationToken, Task<TNext>> func,
        int capacity = 0
    )
    {
        _steps.Add(new PipelineStep<TOut, TNext>(func, capacity));
        // The new builder shares this list, so adding steps through an earlier builder also
        // changes the later chain.
        return new PipelineBuilder<TIn, TNext>(_steps);
    }

    public Pipeline<TIn, TOut> Build(CancellationToken token)
    {
        var channels = new List<object>();

        // First channel = Start (dumm)
        channels.Add(ChannelFactory.Create<TIn>(0));

        // Create channels for each Step
        foreach (dynamic s in _steps)
        {
            channels.Add(ChannelFactory.Create(s.OutputType, s.Capacity));
        }

        // Start alle Steps
        for (int i = 0; i < _steps.Count; i++)
        {
            dynamic step = _steps[i];
            dynamic reader = ((dynamic)channels[i]).Reader;
            dynamic writer = ((dynamic)channels[i + 1]).Writer;
            step.Start(reader, writer, token);
        }

        // With no steps both ends are the same entry channel, and TOut equals TIn because Start is
        // the only way to get such a builder.
        return new Pipeline<TIn, TOut>(
            (Channel<TIn>)channels[0],
            (Channel<TOut>)channels[channels.Count - 1],
            token);
    }
}
