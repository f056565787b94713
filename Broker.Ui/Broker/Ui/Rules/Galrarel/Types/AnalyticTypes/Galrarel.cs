/*
 * Maps ONVIF analytics shapes to and from XML through XmlSerializer attributes. A beam is an
 * identified polyline with a direction flag. A region of interest is an identified polygon with
 * optional rod polylines and an optional prohibited angle. Root and point elements sit in the
 * ONVIF schema namespace while the child elements sit in the galrarel-types namespace, so both
 * namespaces must match exactly or the serializer skips those elements. Points carry their
 * coordinates as x and y attributes rather than as child elements.
 */
namespace Broker.Ui.Rules.Galrarel.Types.AnalyticTypes {
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="<Pending>")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Beam", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public partial class OnvifBeam {
        
        private string idField;
        
        /// <summary>
        /// Null when no Line element is read; an empty Line wrapper yields an empty array instead.
        /// </summary>
        private BeamPoint[] lineField;
        
        private bool isDirectionalField;
        
        [System.Xml.Serialization.XmlElementAttribute("Id", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// Written as one Line wrapper holding one Point element per entry in array order, so the
        /// array order is the order of the polyline's vertices.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Line", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
        public BeamPoint[] Line {
            get {
                return this.lineField;
            }
            set {
                this.lineField = value;
            }
        }
        
        /// <summary>
        /// Always written, even when false, because there is no matching Specified flag for it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsDirectional", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public bool IsDirectional {
            get {
                return this.isDirectionalField;
            }
            set {
                this.isDirectionalField = value;
            }
        }
    }
    
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="<Pending>")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public partial class BeamPoint {
        
        /// <summary>
        /// A Point with no y or x attribute leaves that coordinate at 0.
        /// </summary>
        private double yField;
        
        private double xField;

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="<Pending>")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Roi", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public partial class OnvifRoi {
        
        private string idField;
        
        private RoiPoint[] regionField;
        
        private Rods[] rodsField;
        
        private short prohibitedAngleField;
        
        private bool prohibitedAngleFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Id", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// Region is a single wrapper element with one Point per vertex; the typeof(RoiPoint)
        /// argument tells the serializer which class to build for each Point.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Region", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", typeof(RoiPoint), Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
        public RoiPoint[] Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        /// <summary>
        /// Unlike Region, XmlElement on an array adds no wrapper, so each rod is its own Rods
        /// element repeated directly under Roi.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Rods", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public Rods[] Rods {
            get {
                return this.rodsField;
            }
            set {
                this.rodsField = value;
            }
        }
        
        /// <summary>
        /// Written only when ProhibitedAngleSpecified is true; setting the angle alone leaves it
        /// out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProhibitedAngle", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public short ProhibitedAngle {
            get {
                return this.prohibitedAngleField;
            }
            set {
                this.prohibitedAngleField = value;
            }
        }
        
        /// <summary>
        /// Follows the XmlSerializer name-plus-Specified convention: the serializer checks this
        /// flag to decide whether ProhibitedAngle is written, and sets it to true when the element
        /// is read. XmlIgnore keeps the flag itself out of the document.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProhibitedAngleSpecified {
            get {
                return this.prohibitedAngleFieldSpecified;
            }
            set {
                this.prohibitedAngleFieldSpecified = value;
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="<Pending>")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Point", AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public partial class RoiPoint {
        
        private double yField;
        
        private double xField;
        
        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="<Pending>")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Rods", AnonymousType=true, Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types")]
    [System.Xml.Serialization.XmlRootAttribute("Rods", Namespace="http://www.galrarel.com/onvif/ver10/galrarel-types", IsNullable=false)]
    public partial class Rods {
        
        /// <summary>
        /// A rod's points are Point elements placed directly inside Rods with no extra wrapper, and
        /// the array order gives the rod's point order.
        /// </summary>
        private RoiPoint[] pointField;
        

        [System.Xml.Serialization.XmlElementAttribute("Point", Namespace="http://www.onvif.org/ver10/schema")]
        public RoiPoint[] Point {
            get {
                return this.pointField;
            }
            set {
                this.pointField = value;
            }
        }
    }

}
