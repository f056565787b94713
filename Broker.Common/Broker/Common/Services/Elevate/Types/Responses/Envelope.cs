/*
 * Maps a SOAP GetScopes reply for XmlSerializer, with one class per element level. The namespace
 * constants must match the reply's, or that element is not read and its property stays null or
 * empty.
 */
using System.Xml.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    /// <summary>
    /// The SOAP 1.2 reply of the camera's ONVIF device service to GetScopes.
    /// </summary>
    [XmlRoot("Envelope", Namespace = Soap)]
    public class Envelope
    {
        internal const string Soap = "http://www.w3.org/2003/05/soap-envelope";
        internal const string Device = "http://www.onvif.org/ver10/device/wsdl";
        internal const string Schema = "http://www.onvif.org/ver10/schema";

        [XmlElement("Body", Namespace = Soap)]
        public EnvelopeBody? Body { get; set; }
    }

    public class EnvelopeBody
    {
        /// <summary>
        /// The GetScopesResponse element wraps repeated Scopes elements, and each one is read into
        /// one Scope.
        /// </summary>
        [XmlArray("GetScopesResponse", Namespace = Envelope.Device)]
        [XmlArrayItem("Scopes", Namespace = Envelope.Device)]
        public Scope[]? GetScopesResponse { get; set; }
    }

    public class Scope
    {
        [XmlElement(Namespace = Envelope.Schema)]
        public string ScopeDef { get; set; } = string.Empty;

        [XmlElement(Namespace = Envelope.Schema)]
        public string ScopeItem { get; set; } = string.Empty;
    }
}
