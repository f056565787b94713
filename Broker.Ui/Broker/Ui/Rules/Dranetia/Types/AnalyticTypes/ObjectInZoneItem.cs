/*
 * Maps one detection-zone XML element for XmlSerializer. The zone outline is written as a Polygon
 * element holding one Point child per vertex, while name, object type, id, enabled value,
 * sensitivity and severity become attributes. ObjectInZonePoint holds each vertex's x and y as
 * double attributes. The root attribute lets a single zone be serialized on its own. Inside
 * ObjectInZoneList the same type appears as repeated DetectionZone elements.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Dranetia.Types.AnalyticTypes
{
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute("DetectionZone", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
	[XmlRootAttribute("DetectionZone", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
	public class ObjectInZoneItem
	{
		/// <summary>
		/// When null, no Polygon element is written. An empty array writes an empty Polygon
		/// element.
		/// </summary>
		private ObjectInZonePoint[] polygonField;
		
		private string friendlyNameField;
		
		private string objectTypeField;
		
		private string idField;
		
		private byte enabledField;
		
		private ushort sensitivityField;
		
		private ushort severityField;

		/// <summary>
		/// The wrapper element lives in the ONVIF schema namespace rather than the zone's own
		/// namespace, and each vertex is named Point.
		/// </summary>
		[XmlArrayAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
		[XmlArrayItemAttribute("Point", IsNullable = false)]
		public ObjectInZonePoint[] Polygon
		{
			get
			{
				return this.polygonField;
			}
			set
			{
				this.polygonField = value;
			}
		}
		
		[XmlAttributeAttribute()]
		public string FriendlyName
		{
			get
			{
				return this.friendlyNameField;
			}
			set
			{
				this.friendlyNameField = value;
			}
		}
		
		[XmlAttributeAttribute()]
		public string ObjectType
		{
			get
			{
				return this.objectTypeField;
			}
			set
			{
				this.objectTypeField = value;
			}
		}
		
		[XmlAttributeAttribute()]
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}
		
		/// <summary>
		/// Kept as a byte, so it is written as a number such as "1" rather than as "true".
		/// </summary>
		[XmlAttributeAttribute()]
		public byte Enabled
		{
			get
			{
				return this.enabledField;
			}
			set
			{
				this.enabledField = value;
			}
		}
		
		/// <summary>
		/// Sensitivity and Severity are ushort, so attribute text outside 0 to 65535 makes
		/// deserialization fail.
		/// </summary>
		[XmlAttributeAttribute()]
		public ushort Sensitivity
		{
			get
			{
				return this.sensitivityField;
			}
			set
			{
				this.sensitivityField = value;
			}
		}
		
		[XmlAttributeAttribute()]
		public ushort Severity
		{
			get
			{
				return this.severityField;
			}
			set
			{
				this.severityField = value;
			}
		}
	}
	
	/// <summary>
	/// Declared in the ONVIF schema namespace so it matches the namespace of the Polygon array that
	/// contains it.
	/// </summary>
	[SerializableAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
	public class ObjectInZonePoint
	{
		
		private double xField;
		
		private double yField;

		/// <summary>
		/// The lowercase property names are used directly as the attribute names x and y.
		/// </summary>
		[XmlAttributeAttribute()]
		public double x
		{
			get
			{
				return this.xField;
			}
			set
			{
				this.xField = value;
			}
		}
		
		[XmlAttributeAttribute()]
		public double y
		{
			get
			{
				return this.yField;
			}
			set
			{
				this.yField = value;
			}
		}
	}
}
