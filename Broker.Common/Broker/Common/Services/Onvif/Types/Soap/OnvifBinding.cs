/*
 * Builds the SOAP 1.2 binding for ONVIF clients and a client operation behavior that
 * post-processes outgoing requests. OnvifBinding holds the namespace constants and a
 * prefix-to-namespace map, and sets up an HTTP or HTTPS transport with digest authentication and
 * int.MaxValue size limits. Placing PrefixedOperationBehaviorAttribute on an operation wraps that
 * operation's formatter. Each request is then serialized, buffered and scanned for the prefixes
 * its body both uses and declares, and the result goes with the configured map to
 * NamespaceInjectingMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif.Types.Soap;

public class OnvifBinding : CustomBinding
{
    public const string W3SNs = "http://www.w3.org/2003/05/soap-envelope"; 
    public const string W3XsdNs = "http://www.w3.org/2001/XMLSchema";
    public const string W3XsiNs = "http://www.w3.org/2001/XMLSchema-instance";
    public const string W3Wsa5Ns = "http://www.w3.org/2005/08/addressing";
    public const string DranetiaPaaNs = "urn:schemas-dranetia-com:onvif:advanced_analytics:1";
    public const string DranetiaPaNs = "urn:schemas-dranetia-com:onvif:analytics:1";
    public const string DranetiaPlicNs = "urn:schemas-dranetia-com:onvif:licensing:1"; 
    public const string OnvifTtNs = "http://www.onvif.org/ver10/schema";
    public const string OnvifTerNs = "http://www.onvif.org/ver10/error";
    public const string OnvifTns1Ns = "http://www.onvif.org/ver10/topics";
    public const string OnvifTdNs = "http://www.onvif.org/ver10/device/wsdl";
    public const string OnvifTr2Ns = "http://www.onvif.org/ver20/media/wsdl";
    public const string OnvifTrtNs = "http://www.onvif.org/ver10/media/wsdl";
    public const string OnvifTanNs = "http://www.onvif.org/ver20/analytics/wsdl";
    public const string AvoTavgNs = "http://www.galrarel.com/onvif/ver10/galrarel-types"; 
    public const string PelravelTnsPelravelNs = "http://www.motorolasolutions.com/on/topics"; 
    public const string PelravelPelravelNs = "http://www.motorolasolutions.com/on/motorola/wsdl";
    public const string AvoAvgbNs = "http://www.galrarel.com/onvif/ver10/galrarel-base/wsdl"; 
    public const string PelravelPelravelCommonNs = "http://www.motorolasolutions.com/onvif/common"; 
    public const string PelravelPelravelPtzScanNs = "http://www.motorolasolutions.com/onvif/ptz/scans";
    public const string PelravelPelravelDevXset = "http://www.motorolasolutions.com/onvif/device/extendedsettings"; 
    public const string PelravelPelravelDevPwrNs = "http://www.motorolasolutions.com/onvif/device/power"; 
    public const string PelravelPelravelDevLicNs = "http://www.motorolasolutions.com/onvif/device/licensing"; 
    public const string PelravelPelravelDevAutNs = "http://www.motorolasolutions.com/onvif/device/automation";
    public const string PelravelPelravelDevNetNs = "http://www.motorolasolutions.com/onvif/device/network"; 
    public const string PelravelPelravelDevLens = "http://www.motorolasolutions.com/onvif/device/lens"; 
    public const string PelravelPelravelDioZwvNs = "http://www.motorolasolutions.com/onvif/ver10/deviceIO/zwave"; 
    public const string PelravelPelravelEvtMockNs = "http://www.motorolasolutions.com/onvif/eventing/event-mocking"; 
    public const string IdgoTnsivNs = "http://www.indigovision.com/onvif/ver10/event/topics";
    public const string PelravelPelravelAnaRadNs = "http://www.motorolasolutions.com/onvif/analytics/radiometry"; 
    public const string PelravelMedApmNs = "http://www.motorolasolutions.com/onvif/media/advancedprivacymasks";
    public const string PelravelPelravelPtzLimNs = "http://www.motorolasolutions.com/onvif/ptz/limits"; 
    public const string PelravelPelravelPtzNs = "http://www.motorolasolutions.com/onvif/ptz"; 
    public const string PelravelPelravelTthRadNs = "http://www.motorolasolutions.com/onvif/thermal/radiometry"; 
    public const string PelravelPelravelAnaVidNs = "http://www.motorolasolutions.com/onvif/analytics/video"; 
    public const string OnvifTptzNs = "http://www.onvif.org/ver20/ptz/wsdl";
    public const string PelravelPelravelAnaNs = "http://www.motorolasolutions.com/onvif/ver10/analytics"; 
    public const string PelravelPelravelAna2Ns = "http://www.motorolasolutions.com/onvif/analytics"; 
    public const string OnvifBdNs = "http://www.onvif.org/ver20/analytics/humanbody";

    /// <summary>
    /// Maps each short prefix to one of the namespace constants above; the attribute gives this
    /// whole map to each wrapped formatter as the configured set. The indexer syntax overwrites
    /// rather than throws, so a repeated key would keep only its later value.
    /// </summary>
    public static IReadOnlyDictionary<string, string> Prefixes { get; } = new Dictionary<string, string>
    {
        ["s"]           = W3SNs,
        ["xsd"]         = W3XsdNs,     
        ["xsi"]         = W3XsiNs,    
        ["wsa5"]        = W3Wsa5Ns,
        ["paa"]         = DranetiaPaaNs,
        ["pa"]          = DranetiaPaNs,  
        ["plic"]        = DranetiaPlicNs,
        ["tt"]          = OnvifTtNs,
        ["ter"]         = OnvifTerNs,
        ["tns1"]        = OnvifTns1Ns,
        ["td"]          = OnvifTdNs,
        ["tr2"]         = OnvifTr2Ns,
        ["trt"]         = OnvifTrtNs,
        ["tan"]         = OnvifTanNs,
        ["tavg"]        = AvoTavgNs, 
        ["tnsmsi"]      = PelravelTnsPelravelNs,
        ["pelravel"]         = PelravelPelravelNs, 
        ["avgb"]        = AvoAvgbNs, 
        ["msicommon"]   = PelravelPelravelCommonNs,
        ["msiptzscan"]  = PelravelPelravelPtzScanNs,
        ["msidevxset"]  = PelravelPelravelDevXset,
        ["msidevpwr"]   = PelravelPelravelDevPwrNs,
        ["msidevlic"]   = PelravelPelravelDevLicNs,
        ["msidevaut"]   = PelravelPelravelDevAutNs,
        ["msidevnet"]   = PelravelPelravelDevNetNs,
        ["msidevlens"]  = PelravelPelravelDevLens,
        ["msidiozwv"]   = PelravelPelravelDioZwvNs,
        ["msievtmock"]  = PelravelPelravelEvtMockNs,
        ["msiana"]      = PelravelPelravelAnaNs,
        ["msiana2"]     = PelravelPelravelAna2Ns,
        ["tnsiv"]       = IdgoTnsivNs,
        ["msianarad"]   = PelravelPelravelAnaRadNs,
        ["msimedapm"]   = PelravelMedApmNs,
        ["msiptzlim"]   = PelravelPelravelPtzLimNs,
        ["msiptz"]      = PelravelPelravelPtzNs,
        ["msitthrad"]   = PelravelPelravelTthRadNs,
        ["msianavid"]   = PelravelPelravelAnaVidNs,
        ["tptz"]        = OnvifTptzNs,
        ["bd"]          = OnvifBdNs,
    };
    
	public OnvifBinding(bool useTls = false)
    {
		Init(useTls);
	}

    private void Init(bool useTls)
    {
        HttpTransportBindingElement transport;
        // HttpsTransportBindingElement derives from HttpTransportBindingElement, so the settings
        // below apply to both branches.
        if (useTls)
        {
            transport = new HttpsTransportBindingElement();
        }
        else
        {
            transport                       = new HttpTransportBindingElement();
        }

        transport.AuthenticationScheme      = AuthenticationSchemes.Digest;
        transport.KeepAliveEnabled          = true;
        // All three limits are raised to int.MaxValue so that large replies are not rejected by
        // the default size quotas.
        transport.MaxBufferSize             = int.MaxValue;
        transport.MaxBufferPoolSize         = int.MaxValue; 
        transport.MaxReceivedMessageSize    = int.MaxValue; 

        // Uses SOAP 1.2 envelopes with AddressingVersion.None, so the encoder adds no
        // WS-Addressing headers.
        var message = new TextMessageEncodingBindingElement(MessageVersion.CreateVersion(EnvelopeVersion.Soap12, AddressingVersion.None), System.Text.Encoding.UTF8);

        // The order matters: in a custom binding the encoding element must come before the
        // transport, which has to be last.
        Elements.AddRange(message, transport);
    }
}

/// <summary>
/// Applied to a contract method, it changes only the client side; its other IOperationBehavior
/// members do nothing.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal class PrefixedOperationBehaviorAttribute : Attribute, IOperationBehavior
{
    public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
    {
    }

    public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
    {
        // If no formatter exists yet, the XmlSerializer behavior builds one first, so there is
        // always an inner formatter for the wrapper below.
        IOperationBehavior serializerBehavior = operationDescription.Behaviors.Find<XmlSerializerOperationBehavior>();
        if (!clientOperation.Formatter.IsValid())
        {
            serializerBehavior.ApplyClientBehavior(operationDescription, clientOperation);
        }

        clientOperation.Formatter = new NamespaceInjectingFormatter(clientOperation.Formatter, OnvifBinding.Prefixes);
    }

    public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
    {
    }

    public void Validate(OperationDescription operationDescription)
    {
    }

    /// <summary>
    /// Collects the prefixes a request body uses and keeps only those the body itself also
    /// declares, each mapped to its namespace. Example: &lt;a:X xmlns:a="n1" t="b:y"&gt; gives only
    /// a to n1, because b is used but never declared.
    /// </summary>
    private static IReadOnlyDictionary<string, string> DiscoverNamespaces(Message message)
    {
        var declared     = new Dictionary<string, string>(StringComparer.Ordinal);
        var usedPrefixes = new HashSet<string>(StringComparer.Ordinal);

        // The reader starts on the first body element, so the loop is do-while: the current node
        // is handled before Read advances.
        using var reader = message.GetReaderAtBodyContents();
        do
        {
            if (reader.NodeType == XmlNodeType.Element)
            {
                string? generatedPrefix = null;
                // An element with a namespace but no prefix is in a default namespace, so it gets
                // a fresh generated prefix; an xmlns attribute on the same element can then bind
                // that prefix.
                if (reader.Prefix.IsValid())
                {
                    UsePrefix(reader.Prefix);
                }
                else if (reader.NamespaceURI.IsValid())
                {
                    generatedPrefix = "ns" + StringExtensions.GenerateId();
                    UsePrefix(generatedPrefix);
                }

                if (reader.HasAttributes)
                {
                    while (reader.MoveToNextAttribute())
                    {
                        // An xmlns:p attribute declares p, and a bare xmlns declares this
                        // element's generated prefix, if it has one. Any other attribute value is
                        // scanned for prefix:name text.
                        if (reader.Prefix == "xmlns")
                            DeclarePrefix(reader.LocalName, reader.Value);
                        else if (reader.Name == "xmlns" && generatedPrefix.IsValid())
                            DeclarePrefix(generatedPrefix, reader.Value);
                        else
                            UsePrefixesInValue(reader.Value);
                    }

                    // Moves back from the last attribute to the element, so that Read continues
                    // from the element node.
                    reader.MoveToElement();
                }
            }
        } while (reader.Read());

        // A used prefix with no declaration inside the body, such as one declared only on the
        // envelope, is left out of the result.
        var result = new Dictionary<string, string>(usedPrefixes.Count, StringComparer.Ordinal);
        foreach (var prefix in usedPrefixes)
        {
            if (declared.TryGetValue(prefix, out var ns))
                result[prefix] = ns;
        }

        return result;

        // The first declaration seen for a prefix wins; later ones for the same prefix are
        // ignored, even if they name a different namespace.
        void DeclarePrefix(string? prefix, string? ns)
        {
            if (!prefix.IsValid() || !ns.IsValid())
                return;

            if (!declared.ContainsKey(prefix!))
                declared[prefix!] = ns!;
        }

        void UsePrefix(string? prefix)
        {
            if (!prefix.IsValid())
                return;

            usedPrefixes.Add(prefix!);
        }

        // Treats each run of letters, digits, '_', '-' or '.' just before a colon as a used
        // prefix. Example: "a:x b:y" gives a and b. For the colon at index 1, the walk back stops
        // below index 0, giving a.
        void UsePrefixesInValue(string? value)
        {
            if (!value.IsValid())
                return;

            var span = value.AsSpan();
            for (var i = 0; i < span.Length; i++)
            {
                if (span[i] != ':')
                    continue;

                var start = i - 1;
                for (; start >= 0; start--)
                {
                    var ch = span[start];
                    if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '-' && ch != '.')
                        break;
                }

                // The walk stops one below the first accepted character, so start moves up by one;
                // if it then equals i, nothing came before the colon and no prefix is recorded.
                start++;
                if (start < i)
                    UsePrefix(span.Slice(start, i - start).ToString());
            }
        }
    }

    public class NamespaceInjectingFormatter : IClientMessageFormatter
    {
        private readonly IClientMessageFormatter _inner;
        private readonly IReadOnlyDictionary<string, string> _configured;

        public NamespaceInjectingFormatter(IClientMessageFormatter inner, IReadOnlyDictionary<string, string> configured)
        {
            _inner      = inner;
            _configured = configured;
        }

        public Message SerializeRequest(MessageVersion version, object[] parameters)
        {
            // The serialized message is disposed when this method returns, after its content has
            // been copied into the buffer.
            using var message = _inner.SerializeRequest(version, parameters);
            // A Message can be read only once, so it is buffered with no size cap. One copy is
            // used up by the scan, and the buffer itself is passed on to build the message that is
            // sent.
            var buffer = message.CreateBufferedCopy(int.MaxValue);
            using var copy = buffer.CreateMessage();
            var usedNamespaces = DiscoverNamespaces(copy);
            return new NamespaceInjectingMessage(buffer, _configured, usedNamespaces);
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            return _inner.DeserializeReply(message, parameters);
        }
    }
}
