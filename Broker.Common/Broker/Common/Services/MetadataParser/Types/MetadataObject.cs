/*
 * Parses one detected object from a frame: its identifier, class with likelihood, center of
 * gravity, bounding box, appearance colors, a PTZ-tracking flag, and human and vehicle facet sets.
 * Each Get method reads optional data and leaves its property at the default when the element is
 * missing. A bare Object element therefore still yields a usable instance, with ClassType set to
 * Unknown. The facet objects are built last and receive this instance. While they are being
 * constructed, HumanFacets and VehicleFacets on this object are still null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class MetadataObject
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="frame">Parent <see cref="MetadataFrame"/></param>
		/// <param name="objectElem">http://www.onvif.org/ver10/schema</param>
		public MetadataObject(ILogPipeService logger, MetadataFrame frame, XElement objectElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			Frame = frame ?? throw new ArgumentNullException(nameof(frame));

			Colors = Array.Empty<ConfidenceItem<Color>>();
			// Default class when there is no Class element or its type text matches no enum
			// member: Unknown with confidence 0.
			ClassType = new ConfidenceItem<Const.ClassTypes>(0, Const.ClassTypes.Unknown);

			Parse(objectElem);
		}

		#endregion

		#region Properties

		public MetadataFrame Frame { get; }
		/// <summary>
		/// Stays 0 when the ObjectId attribute is missing or cannot be read.
		/// </summary>
		public int ObjectId { get; private set; }
		public ConfidenceItem<Const.ClassTypes> ClassType { get; private set; }
		public Point CenterOfGravity { get; private set; }
		public Rect BoundingBox { get; private set; }
		public HumanFacetOptions? HumanFacets { get; private set; }
		public VehicleFacetOptions? VehicleFacets { get; private set; }
		public IEnumerable<ConfidenceItem<Color>> Colors { get; private set; }
		public bool IsTrackedByPtz { get; private set; }

		[MemberNotNullWhen(true, nameof(Colors))]
		public bool HasColors => Colors.IsValid() && Colors.Any();

		#endregion

		#region Methods

		/// <summary>
		/// Requires a http://www.onvif.org/ver10/schema object element
		/// </summary>
		[MemberNotNull(nameof(HumanFacets), nameof(VehicleFacets))]
		private void Parse(XElement objectElem)
		{
			// Required
			GetObjectId(objectElem);
			GetCenterOfGravity(objectElem);
			GetBoundingBox(objectElem);
			GetClassType(objectElem);

			// Options
			GetColors(objectElem);
			GetIsTrackedByPtz(objectElem);

			// Created after the object's own fields are set, so the owner passed in is already
			// filled in. Both facet sets are always created, so callers test HasAny rather than
			// null.
			HumanFacets = new HumanFacetOptions(_logger, this, objectElem);
			VehicleFacets = new VehicleFacetOptions(_logger, this, objectElem);
		}

		/// <summary>
		/// Gets the ObjectId, if this exists
		/// </summary>
		private void GetObjectId(XElement objectElem)
		{
			if (objectElem.GetAttribute("ObjectId", out int objectId))
			{
				ObjectId = objectId;
			}
		}

		/// <summary>
		/// Gets the Center of Gravity, if this exists
		/// </summary>
		private void GetCenterOfGravity(XElement objectElem)
		{
			// //tt:Object/tt:Appearance/tt:Shape/tt:CenterOfGravity[0]/@x
			var centerOfGravityElem = objectElem
				.Descendants(XName.Get("CenterOfGravity", "http://www.onvif.org/ver10/schema"))
				.FirstOrDefault();

			// Uses the first CenterOfGravity at any depth. If there is none, CenterOfGravity keeps
			// the default (0,0).
			if (!centerOfGravityElem.IsValid())
			{
				return;
			}

			centerOfGravityElem.GetAttribute("x", out double x);
			centerOfGravityElem.GetAttribute("y", out double y);

			CenterOfGravity = new Point(x, y);
		}

		private void GetBoundingBox(XElement objectElem)
		{
			// //tt:Object/tt:Appearance/tt:Shape/tt:BoundingBox[0]/@x
			var boundingBoxElem = objectElem
				.Descendants(XName.Get("BoundingBox", "http://www.onvif.org/ver10/schema"))
				.FirstOrDefault();

			if (!boundingBoxElem.IsValid())
			{
				return;
			}

			// left="0" top="0" right="0" bottom="0"
			boundingBoxElem.GetAttribute("left", out double left);
			boundingBoxElem.GetAttribute("top", out double top);
			boundingBoxElem.GetAttribute("right", out double right);
			boundingBoxElem.GetAttribute("bottom", out double bottom);

			// A Rect built from two corner points covers both of them, so swapped edges still give
			// a positive size. For left 0.2, top 0.1, right 0.5 and bottom 0.4, the box starts at
			// (0.2, 0.1) with width and height 0.3.
			BoundingBox = new Rect(new Point(left, top), new Point(right, bottom));
		}

		/// <summary>
		/// Gets the TT:Class Type and Likelihood, if this exists
		/// </summary>
		private void GetClassType(XElement objectElem)
		{
			var eClassType = objectElem
				.Descendants(XName.Get("Class", "http://www.onvif.org/ver10/schema"))
				.FirstOrDefault();

			if (!eClassType.IsValid())
			{
				return;
			}

			//tt:Type Likelihood="0"
			var confidence = 0.0;
			string? strClassType = null;

			var typeElem = eClassType.Element(XName.Get("Type", "http://www.onvif.org/ver10/schema"));
			// The Type child is preferred. Its Likelihood is read as an attribute, and a missing
			// one gives confidence 0.0.
			if (typeElem.IsValid())
			{
				strClassType = typeElem.Value;
				if (!typeElem.GetAttribute("Likelihood", out confidence))
				{
					confidence = 0.0;
				}
			}

			// Falls back to the first ClassCandidate when Type is missing or its text is not
			// valid. There, Type and Likelihood are child elements, and the candidate's likelihood
			// overwrites any earlier confidence.
			if (!strClassType.IsValid())
			{
				var classCandidateElem = eClassType.Element(XName.Get("ClassCandidate", "http://www.onvif.org/ver10/schema"));
				if (!classCandidateElem.IsValid())
				{
					return;
				}

				strClassType = classCandidateElem.Element(XName.Get("Type", "http://www.onvif.org/ver10/schema"))?.Value;
				// Parsed with the invariant culture. A missing or unparsable Likelihood makes
				// TryParse set confidence to 0.
				double.TryParse(
					classCandidateElem.Element(XName.Get("Likelihood", "http://www.onvif.org/ver10/schema"))?.Value,
					System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture,
					out confidence);
			}

			if (!strClassType.IsValid())
			{
				return;
			}

			//sometimes this is misspelled
			strClassType = strClassType.Replace("Vehical", "Vehicle");

			//if it cannot be matched to one of our ClassType enum members use ClassType.Unknown
			if (!Enum.TryParse(strClassType, out Const.ClassTypes classType))
			{
				return;
			}

			// Enum.TryParse is case-sensitive here, so text that differs from a member name only
			// in case still leaves Unknown.
			ClassType = new ConfidenceItem<Const.ClassTypes>(confidence, classType);
		}

		/// <summary>
		/// Gets the Colors, if this exists
		/// </summary>
		private void GetColors(XElement objectElem)
		{
			var appearanceElem = objectElem.Element(XName.Get("Appearance", "http://www.onvif.org/ver10/schema"));
			if (!appearanceElem.IsValid())
			{
				return;
			}

			// This Color element is only a container. The colors are the Color elements nested
			// anywhere inside it, and Descendants does not include the container itself.
			var clothingElem = appearanceElem.Element(XName.Get("Color", "http://www.onvif.org/ver10/schema"));
			if (!clothingElem.IsValid())
			{
				return;
			}

			// /tt:Color/tt:ColorCluster/*[self::tt:X|self::tt:Y|self::tt:Z]
			// /tt:Color/tt:ColorCluster/@Likelihood
			var colorElems = clothingElem.Descendants(XName.Get("Color", "http://www.onvif.org/ver10/schema"));
			if (!colorElems.IsValid() || !colorElems.Any())
			{
				return;
			}

			var parsedColors = new List<ConfidenceItem<Color>>();
			foreach (var colorElem in colorElems)
			{
				// Entries with unreadable X, Y and Z are dropped, and a missing Likelihood becomes
				// 0.0. Colors stay in document order, and duplicates are not merged.
				if (colorElem.GetXYZ(out double x, out double y, out double z))
				{
					if (!colorElem.GetAttribute("Likelihood", out double likelihood))
					{
						likelihood = 0.0;
					}
					var colorspace = Const.GetColorspace(colorElem, this);
					var color = Const.ToColor(x, y, z, colorspace);
					var topColor = new ConfidenceItem<Color>(likelihood, color);
					parsedColors.Add(topColor);
				}
			}
			Colors = parsedColors;
		}

		/// <summary>
		/// Gets whether the vehicle is part of the PTZ Chase FOV, if this exists
		/// </summary>
		private void GetIsTrackedByPtz(XElement objectElem)
		{
			// Only the first Extension in document order below the object is examined, which may
			// be a nested one rather than the object's own.
			var extensionElem = objectElem
				.Descendants(XName.Get("Extension", "http://www.onvif.org/ver10/schema"))
				.FirstOrDefault();

			if (!extensionElem.IsValid())
			{
				return;
			}

			var motorolaExtensionElem = extensionElem.Element(
				XName.Get("IsTrackedByPtz", "http://www.motorolasolutions.com/onvif/ver10/analytics"));

			// bool.TryParse accepts true or false in any letter case. Any other text, or a missing
			// element, leaves IsTrackedByPtz false.
			if (!motorolaExtensionElem.IsValid() || !bool.TryParse(motorolaExtensionElem.Value, out bool isTracked))
			{
				return;
			}

			IsTrackedByPtz = isTracked;
		}

		#endregion
	}
}
