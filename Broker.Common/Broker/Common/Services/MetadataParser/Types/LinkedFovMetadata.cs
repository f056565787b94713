/*
 * Reads a linked field-of-view block from PTZ metadata: a center point and any number of FOV
 * polygons given as point lists. Parse runs the center lookup and then the FOV lookup, and neither
 * depends on the other. A missing center leaves Center at the default Point (0,0). Fovs is
 * assigned on every path and is empty when no FOV elements exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class LinkedFovMetadata
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="linkedFovMetadataElem">http://www.motorolasolutions.com/onvif/ptz</param>
		public LinkedFovMetadata(ILogPipeService logger, XElement linkedFovMetadataElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			Parse(linkedFovMetadataElem);
		}

		#endregion

		#region Properties

		public Point Center { get; private set; }
		public IReadOnlyList<IReadOnlyList<Point>> Fovs { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Requires a http://www.motorolasolutions.com/onvif/ptz object element
		/// </summary>
		[MemberNotNull(nameof(Fovs))]
		private void Parse(XElement linkedFovMetadataElem)
		{
			GetCenter(linkedFovMetadataElem);
			GetFovs(linkedFovMetadataElem);
		}

		private void GetCenter(XElement linkedFovMetadataElem)
		{
			// <tt:Center><tt:Point x="-1.00" y="-1.00"/></tt:Center>
			var centerElem = linkedFovMetadataElem.Element(XName.Get("Center", "http://www.motorolasolutions.com/onvif/ptz"));
			if (!centerElem.IsValid())
			{
				return;
			}

			var pointElem = centerElem.Element(XName.Get("Point", "http://www.onvif.org/ver10/schema"));
			if (!pointElem.IsValid())
			{
				return;
			}

			// The success results are not checked, so x and y take whatever GetAttribute yields
			// for a missing or unparsable attribute.
			pointElem.GetAttribute("x", out double x);
			pointElem.GetAttribute("y", out double y);

			Center = new Point(x, y);
		}

		[MemberNotNull(nameof(Fovs))]
		private void GetFovs(XElement linkedFovMetadataElem)
		{
			// Assigned first so that every early return still leaves a non-null list, as the
			// MemberNotNull attribute promises.
			Fovs = Array.Empty<IReadOnlyList<Point>>();

			// Only direct FOV children count, in document order, and each becomes one polygon. For
			// example, two FOV elements with four Point children each give two lists of four
			// points.
			var fovElems = linkedFovMetadataElem.Elements(XName.Get("FOV", "http://www.motorolasolutions.com/onvif/ptz"));
			if (!fovElems.IsValid() || !fovElems.Any())
			{
				return;
			}

			var fovs = new List<List<Point>>();
			foreach (var fovElem in fovElems)
			{
				// <tt:Point x="-0.88" y="-0.69"/>
				var pointElems = fovElem.Elements(XName.Get("Point", "http://www.onvif.org/ver10/schema"));
				if (pointElems.IsValid())
				{
					var points = new List<Point>();
					foreach (var pointElem in pointElems)
					{
						pointElem.GetAttribute("x", out double x);
						pointElem.GetAttribute("y", out double y);

						points.Add(new Point(x, y));
					}

					fovs.Add(points);
				}
			}
			Fovs = fovs;
		}

		#endregion
	}
}
