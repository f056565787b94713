/*
 * Holds a list of class names as the ClassFilter root element in the ONVIF schema namespace, for
 * XmlSerializer.
 */
namespace Broker.Ui.Rules.Unity.Types.AnalyticTypes
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("ClassFilter", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifClassFilter
    {

        private List<string> itemsField;

        public OnvifClassFilter()
        {
            // Starting with an empty list keeps Items non-null on a new filter.
            this.Items = new List<string>();
        }

        /// <summary>
        /// Each string becomes its own sibling Items element, with no wrapper element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Items")]
        public List<string> Items
        {
            get => this.itemsField;
            set => this.itemsField = value;
        }
    }
}
