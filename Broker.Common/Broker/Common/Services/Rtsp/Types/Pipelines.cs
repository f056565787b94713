/*
 * What a player hands each received frame to: MetaPipeline parses ONVIF XML metadata into a
 * Metadata document, AnnexPipeline passes the raw annex payload on. Both deliver RtpData to the
 * callback in arrival order, off the receiving thread.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Broker.Common.Types.PipelineMgr;
using Broker.Media.Metadata.Api;

namespace Broker.Common.Services.Rtsp.Types;

internal abstract class RtpDataPipeline : IPipelineFactory
{
    private readonly Action<RtpData> _onReceived;

    protected RtpDataPipeline(Action<RtpData> onReceived)
    {
        _onReceived = onReceived;
    }

    public Action<ArraySegment<byte>> CreatePipeline(CancellationToken token)
    {
        var pipeline = PipelineBuilder<ArraySegment<byte>, ArraySegment<byte>>.Start()
            .Step((frame, _) => Task.FromResult(ToRtpData(frame)))
            .Build(token);
        pipeline.RunAutonomously(data =>
        {
            _onReceived(data);
            return Task.CompletedTask;
        });
        return frame => pipeline.TrySend(frame);
    }

    protected abstract RtpData ToRtpData(ArraySegment<byte> frame);
}

internal sealed class MetaPipeline(Action<RtpData> onReceived) : RtpDataPipeline(onReceived)
{
    protected override RtpData ToRtpData(ArraySegment<byte> frame)
    {
        var text = Encoding.UTF8.GetString(frame.Array!, frame.Offset, frame.Count);
        try
        {
            return new RtpData(new Metadata(XDocument.Parse(text), null));
        }
        catch (Exception e)
        {
            return new RtpData(new Metadata(new XDocument(), text, e));
        }
    }
}

internal sealed class AnnexPipeline(Action<RtpData> onReceived) : RtpDataPipeline(onReceived)
{
    protected override RtpData ToRtpData(ArraySegment<byte> frame)
    {
        var buffer = new byte[frame.Count];
        Buffer.BlockCopy(frame.Array!, frame.Offset, buffer, 0, frame.Count);
        return new RtpData(buffer);
    }
}
