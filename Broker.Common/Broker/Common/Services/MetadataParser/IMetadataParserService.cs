/*
 * Turns an XML metadata document into a sequence of MetadataFrame values, or into one MetadataPtz
 * result.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Broker.Common.Services.MetadataParser.Types;

namespace Broker.Common.Services.MetadataParser
{
    public interface IMetadataParserService
    {
        IEnumerable<MetadataFrame> Parse(XDocument metadata);

        MetadataPtz ParsePtz(XDocument metadata);
    }
}
