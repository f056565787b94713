/*
 * Wraps a buffered SOAP request and rewrites only its envelope start tag with xmlns declarations
 * from a merged prefix map; headers, properties and version come from the inner message, and the
 * body is copied node by node.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace Broker.Common.Services.Onvif.Types.Soap;

/// <summary>
/// A request that declares the configured prefixes, and the prefixes its body uses, on the envelope,
/// so that prefixed names inside attribute values and element items (e.g. Type="tavg:ObjectCrosses")
/// resolve on devices that look them up from the envelope.
/// </summary>
internal class NamespaceInjectingMessage : Message
{
    private readonly Message _inner;
    private readonly Dictionary<string, string> _namespaces;

    public NamespaceInjectingMessage(MessageBuffer buffer, IReadOnlyDictionary<string, string> configured, IReadOnlyDictionary<string, string> used)
    {
        _inner = buffer.CreateMessage();
        _namespaces = new Dictionary<string, string>();
        // Configured prefixes go in first and a used prefix only fills a gap, so for a prefix in
        // both maps the configured URI wins.
        foreach (var pair in configured)
            _namespaces[pair.Key] = pair.Value;
        foreach (var pair in used)
        {
            if (!_namespaces.ContainsKey(pair.Key))
                _namespaces[pair.Key] = pair.Value;
        }
    }

    public override MessageHeaders Headers => _inner.Headers;

    public override MessageProperties Properties => _inner.Properties;

    public override MessageVersion Version => _inner.Version;

    protected override void OnWriteStartEnvelope(XmlDictionaryWriter writer)
    {
        const string envelopePrefix = "s";
        writer.WriteStartElement(envelopePrefix, "Envelope", EnvelopeNamespace(Version.Envelope));
        foreach (var pair in _namespaces)
        {
            // The envelope itself uses the prefix s, so a mapping for s is skipped rather than
            // declared twice on one element.
            if (pair.Key != envelopePrefix)
                writer.WriteXmlnsAttribute(pair.Key, pair.Value);
        }
    }

    protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
    {
        using XmlDictionaryReader reader = _inner.GetReaderAtBodyContents();
        // MoveToContent skips whitespace, and WriteNode with true copies a whole element and moves
        // past it, so each pass copies one child and the loop stops at the closing Body tag.
        while (reader.MoveToContent() != XmlNodeType.EndElement && !reader.EOF)
            writer.WriteNode(reader, true);
    }

    protected override void OnClose()
    {
        _inner.Close();
        base.OnClose();
    }

    private static string EnvelopeNamespace(EnvelopeVersion version) =>
        version == EnvelopeVersion.Soap11 ? "http://schemas.xmlsoap.org/soap/envelope/" : "http://www.w3.org/2003/05/soap-envelope";
}
