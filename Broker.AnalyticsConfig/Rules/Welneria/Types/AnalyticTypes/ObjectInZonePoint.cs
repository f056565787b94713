/*
 * Maps an XML point whose X and Y are read from and written to the attributes x and y in the ONVIF
 * schema namespace declared on the type.
 */
namespace Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes {
    /// <remarks/>
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public class ObjectInZonePoint {
        
        /// <summary>
        /// Stored as doubles, so fractional coordinates such as 0.25 keep their exact value.
        /// </summary>
        private double _xField;
        
        private double _yField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X {
            get {
                return this._xField;
            }
            set {
                this._xField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y {
            get {
                return this._yField;
            }
            set {
                this._yField = value;
            }
        }
    }
}
