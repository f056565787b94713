/*
 * Declares the XML shape of a Polyline root whose Point children each carry double x and y
 * attributes, for use with XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [Serializable]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [XmlRootAttribute("Polyline", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public class OnvifPolyline {
        
        /// <summary>
        /// XmlElement on the list writes each point as a Point element directly under Polyline.
        /// Nothing initializes Points, so it is null on a new instance.
        /// </summary>
        [XmlElementAttribute("Point")]
        public List<OnvifPoint> Points { get; set; }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [XmlRootAttribute("Point", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public class OnvifPoint {
        
        [XmlAttributeAttribute("x")]
        public double X { get; set; }

        [XmlAttributeAttribute("y")]
        public double Y { get; set; }
    }
}
