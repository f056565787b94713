/*
 * Holds a class filter as a list of strings, written as repeated Items elements directly under a
 * ClassFilter root with no wrapper element.
 */
using System.Collections.Generic;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("ClassFilter", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifClassFilter
    {

        [System.Xml.Serialization.XmlElementAttribute("Items")]
        public List<string> Items { get; set; }

        /// <summary>
        /// Initializes a new instance of the OnvifClassFilter class
        /// </summary>
        public OnvifClassFilter()
        {
            // Starting with an empty list lets callers add items to a new filter without checking
            // for null.
            Items = new List<string>();
        }
    }
}
