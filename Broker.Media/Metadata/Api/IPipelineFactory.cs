using System;
using System.Threading;

namespace Broker.Media.Metadata.Api
{
    /// <summary>
    /// Builds what a player hands each received frame to, for one playback that ends with the token.
    /// </summary>
    public interface IPipelineFactory
    {
        Action<ArraySegment<byte>> CreatePipeline(CancellationToken token);
    }
}
