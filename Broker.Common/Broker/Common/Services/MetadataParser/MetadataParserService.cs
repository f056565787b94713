/*
 * Turns an ONVIF metadata XML document into frame and PTZ objects. Both methods first check the
 * document, then give each matched element, along with the service's logger, to the constructor of
 * the result type.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Broker.Common.Extensions;
using Broker.Common.Services.MetadataParser.Types;
using Broker.Common.Services.Onvif.Types.Soap;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.MetadataParser;

internal sealed class MetadataParserService : IMetadataParserService
{
    private readonly ILogPipeService<MetadataParserService> _logger;

    public MetadataParserService(ILogPipeService<MetadataParserService> logger)
    {
        _logger = logger;
    }

    public IEnumerable<MetadataFrame> Parse(XDocument metadata)
    {
        var frames = new List<MetadataFrame>();

        if (!metadata.IsValid())
            return frames;
        
        // Descendants searches the whole tree, so Frame elements in the tt namespace are found at
        // any depth; a document with none yields an empty list.
        var xmlFrames = metadata.Descendants(XName.Get("Frame", OnvifBinding.OnvifTtNs));
        frames.AddRange(xmlFrames.Select(x => new MetadataFrame(_logger, x)));

        return frames;
   }

    public MetadataPtz? ParsePtz(XDocument metadata)
    {
        if (!metadata.IsValid())
            return null;

        // Unlike the frame search, only direct children of the root are checked, so a PTZ element
        // nested deeper gives null.
        var xmlPtz = metadata.Root.Element(XName.Get(Const.PTZ, OnvifBinding.OnvifTtNs));

        if (!xmlPtz.IsValid())
            return null;

        return new MetadataPtz(_logger, xmlPtz);
   }
}
