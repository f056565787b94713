/*
 * Root ObjectLineCounterList element that gathers line counter entries, so the complete list can
 * be read or written with XmlSerializer in one call.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Dranetia.Types.AnalyticTypes
{
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute("ObjectLineCounterList", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
	[XmlRootAttribute("ObjectLineCounterList", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable=false)]
	public class ObjectLineCounterList
	{
		private ObjectLineCounterItem[] objectLineCounterField;
		
		/// <summary>
		/// Each item becomes a sibling ObjectLineCounter element with no enclosing wrapper. When
		/// the array is null, no children are written.
		/// </summary>
		[XmlElementAttribute("ObjectLineCounter")]
		public ObjectLineCounterItem[] ObjectLineCounter {
			get {
				return this.objectLineCounterField;
			}
			set {
				this.objectLineCounterField = value;
			}
		}
	}
}
