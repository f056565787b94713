// Stand-in for the RtspClientSharp fork: frames rebuilt from RTP packets.
using System;

namespace RtspClientSharp.RawFrames
{
    public abstract class RawFrame
    {
        protected RawFrame(DateTime timestamp, ArraySegment<byte> frameSegment)
        {
            Timestamp = timestamp;
            FrameSegment = frameSegment;
        }

        public DateTime Timestamp { get; }

        public ArraySegment<byte> FrameSegment { get; }
    }
}

namespace RtspClientSharp.RawFrames.Text
{
    /// <summary>The payload of all RTP packets of an application stream up to the one with the marker bit.</summary>
    public class RawMetadataFrame : RawFrame
    {
        public RawMetadataFrame(DateTime timestamp, ArraySegment<byte> frameSegment) : base(timestamp, frameSegment)
        {
        }
    }
}
