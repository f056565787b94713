/*
 * Maps a HumanAttributes XML element to objects for XmlSerializer. The root sits in the ONVIF
 * schema namespace, while its three children, PersonalProtectiveEquipment, Carrying and
 * AttributesSelector, sit in a separate common-types namespace. The first two children share
 * IncludeExcludeElements, which turns a pair of string arrays into Include and Exclude wrappers
 * that each hold Items elements. AttributesSelector is a plain string element.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    [XmlRootAttribute("HumanAttributes", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
    public class HumanAttributes {
        
        /// <summary>
        /// This field is null by default, and XmlSerializer leaves out a child element whose
        /// reference property is null, so if it is never set no PersonalProtectiveEquipment element
        /// is written.
        /// </summary>
        private IncludeExcludeElements personalProtectiveEquipmentField;
        
        private IncludeExcludeElements carryingField;
        
        private string attributesSelectorField;

        [XmlElementAttribute(Namespace="http://www.ralromex.com/onvif/common")]
        public IncludeExcludeElements PersonalProtectiveEquipment {
            get {
                return this.personalProtectiveEquipmentField;
            }
            set {
                this.personalProtectiveEquipmentField = value;
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.ralromex.com/onvif/common")]
        public IncludeExcludeElements Carrying {
            get {
                return this.carryingField;
            }
            set {
                this.carryingField = value;
            }
        }
        
        [XmlElementAttribute(Namespace="http://www.ralromex.com/onvif/common")]
        public string AttributesSelector {
            get {
                return this.attributesSelectorField;
            }
            set {
                this.attributesSelectorField = value;
            }
        }
    }

    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true, Namespace="http://www.ralromex.com/onvif/common")]
    public class IncludeExcludeElements {
        
        /// <summary>
        /// Only XmlArrayItem is set, so each array is written as a wrapper named after its
        /// property, Include or Exclude, with one Items element per string; for example, Include =
        /// {"Helmet","Vest"} gives
        /// &lt;Include&gt;&lt;Items&gt;Helmet&lt;/Items&gt;&lt;Items&gt;Vest&lt;/Items&gt;&lt;/Include&gt;.
        /// </summary>
        private string[] includeField;
        
        private string[] excludeField;
        
        [XmlArrayItemAttribute("Items", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
        public string[] Include {
            get {
                return this.includeField;
            }
            set {
                this.includeField = value;
            }
        }
        
        [XmlArrayItemAttribute("Items", Namespace="http://www.onvif.org/ver10/schema", IsNullable=false)]
        public string[] Exclude {
            get {
                return this.excludeField;
            }
            set {
                this.excludeField = value;
            }
        }
    }
}
