/*
 * Root ZoneList element that gathers detection zones, so a whole zone list can be read or written
 * with XmlSerializer in one call.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Dranetia.Types.AnalyticTypes
{
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute("ZoneList", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
	[XmlRootAttribute("ZoneList", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable = false)]
	public class ObjectInZoneList
	{
		
		private ObjectInZoneItem[] detectionZoneField;
		
		/// <summary>
		/// XmlElement on an array gives flat repeated DetectionZone children with no wrapper
		/// element. When the array is null, none are written.
		/// </summary>
		[XmlElementAttribute("DetectionZone")]
		public ObjectInZoneItem[] DetectionZone
		{
			get
			{
				return this.detectionZoneField;
			}
			set
			{
				this.detectionZoneField = value;
			}
		}
    }
}
