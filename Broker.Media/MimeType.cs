/*
 * Holds media types and the tracks of a session description. Both parts are lower-cased on
 * construction, so Is compares case-insensitively. Parse yields null for anything other than two
 * non-empty parts around one slash. MediaTrack builds its type from the m= media name and the
 * rtpmap encoding name.
 */
using System;

namespace Broker.Media.Common
{
    /// <summary>
    /// A media type such as application/vnd.onvif.metadata; a subtype of * matches every subtype.
    /// </summary>
    public sealed class MimeType
    {
        public static readonly MimeType ONVIF_APPLICATION = new MimeType("application", "vnd.onvif.metadata");
        public static readonly MimeType AVO_APPLICATIONV7 = new MimeType("application", "vnd.avo.v7");
        public static readonly MimeType ANY_APPLICATION = new MimeType("application", "*");

        public MimeType(string type, string subtype)
        {
            Type = type.ToLowerInvariant();
            Subtype = subtype.ToLowerInvariant();
        }

        public string Type { get; }

        public string Subtype { get; }

        public bool Is(MimeType other)
        {
            return other != null && Type == other.Type && (other.Subtype == "*" || Subtype == other.Subtype);
        }

        public static MimeType? Parse(string? value)
        {
            var parts = (value ?? string.Empty).Split('/');
            return parts.Length == 2 && parts[0].Length > 0 && parts[1].Length > 0 ? new MimeType(parts[0].Trim(), parts[1].Trim()) : null;
        }

        public override string ToString() => $"{Type}/{Subtype}";
    }

    /// <summary>
    /// One media stream of a session description (an m= section).
    /// </summary>
    public sealed record MediaTrack(string Media, int PayloadType, string? EncodingName, int ClockRate, string? Control)
    {
        /// <summary>
        /// A new instance is made on each read; the value is null when no rtpmap line matched the
        /// track.
        /// </summary>
        public MimeType? MimeType => EncodingName == null ? null : new MimeType(Media, EncodingName);
    }
}
