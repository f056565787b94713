/*
 * Parses one metadata frame element into its timestamp, coordinate transformation, default
 * colorspace and list of detected objects. The order in Parse matters: the transformation and
 * colorspace are filled in before GetObjects runs. Each MetadataObject is built with a reference
 * to this frame while the frame is still being constructed. During that step the frame's Objects
 * property is still unassigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class MetadataFrame
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="frameElem">http://www.onvif.org/ver10/schema</param>
		public MetadataFrame(ILogPipeService logger, XElement frameElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			// Identity defaults of no shift and unit scale. They are kept when the Transformation
			// element, or either of its children, is absent.
			Translate = new Point(0, 0);
			Scale = new Point(1, 1);

			Parse(frameElem);
		}

		#endregion

		#region Properties

		public DateTime UtcTime { get; private set; }
		public IEnumerable<MetadataObject> Objects { get; private set; }
		public Const.Colorspaces Colorspace { get; private set; }
		public Point Translate { get; private set; }
		public Point Scale { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Requires a tt:Frame element
		/// </summary>
		[MemberNotNull(nameof(Objects))]
		private void Parse(XElement frameElem)
		{
			GetUtcTime(frameElem);
			GetTransformation(frameElem);
			GetColorspace(frameElem);
			GetObjects(frameElem);
		}

		private void GetUtcTime(XElement frameElem)
		{
			frameElem.GetAttribute("UtcTime", out string? utcTime);
			// A missing UtcTime leaves the default DateTime and logs a throttled warning. A value
			// that is present but malformed makes XmlConvert throw a FormatException out of the
			// constructor.
			if (!utcTime.IsValid())
			{
				_logger.ThrottleWarn("Unable to parse Frame.UtcTime from metadata");
				return;
			}

			UtcTime = XmlConvert.ToDateTime(utcTime, XmlDateTimeSerializationMode.Utc);
		}

		private void GetTransformation(XElement frameElem)
		{
			// Optional
			var transformationElem = frameElem.Element(XName.Get("Transformation", "http://www.onvif.org/ver10/schema"));
			if (transformationElem.IsValid())
			{
				var translateElem = transformationElem.Element(XName.Get("Translate", "http://www.onvif.org/ver10/schema"));
				var scaleElem = transformationElem.Element(XName.Get("Scale", "http://www.onvif.org/ver10/schema"));

				if (translateElem.IsValid())
				{
					// Translate and Scale are replaced independently, so a Scale without a
					// Translate leaves Translate at (0,0).
					translateElem.GetAttribute("x", out double x);
					translateElem.GetAttribute("y", out double y);
					Translate = new Point(x, y);
				}

				if (scaleElem.IsValid())
				{
					scaleElem.GetAttribute("x", out double x);
					scaleElem.GetAttribute("y", out double y);
					Scale = new Point(x, y);
				}
			}
		}

		private void GetColorspace(XElement frameElem)
		{
			// This isn't required because Onvif can also specify this in the object extended.Colorspace
			Colorspace = Const.Colorspaces.Rgb;
			if (frameElem.GetAttribute("Colorspace", out string? colorspace))
			{
				if (colorspace.InsensitiveEquals("YCbCr"))
				{
					Colorspace = Const.Colorspaces.YCbCr;
				}
			}
			else
			{
				_logger.ThrottleDebug("Unable to parse Frame.Colorspace from metadata");
			}
		}

		[MemberNotNull(nameof(Objects))]
		private void GetObjects(XElement frameElem)
		{
			var objects = new List<MetadataObject>();
			// Only direct Object children are read, and each is fully parsed in its own
			// constructor. A frame with no objects gives an empty list.
			var objectElems = frameElem.Elements(XName.Get("Object", "http://www.onvif.org/ver10/schema"));
			foreach (var objectElem in objectElems)
			{
				objects.Add(new MetadataObject(_logger, this, objectElem));
			}
			Objects = objects;
		}

		#endregion
	}
}
