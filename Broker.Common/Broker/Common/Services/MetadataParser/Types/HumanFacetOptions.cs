/*
 * Extracts optional human-body facets from one object element: upper and lower clothing colors and
 * a bag likelihood. The constructor seeds both color lists with empty arrays and then runs three
 * independent lookups. Each lookup either keeps its default or replaces it with parsed values.
 * Each color is converted through Const using the owning MetadataObject, which is passed in and
 * kept for that. The Has* properties let callers skip facets that were not reported.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class HumanFacetOptions
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="objectElem">http://www.onvif.org/ver20/analytics/humanbody</param>
		public HumanFacetOptions(ILogPipeService logger, MetadataObject metadataObject, XElement objectElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			MetadataObject = metadataObject ?? throw new ArgumentNullException(nameof(metadataObject));

			// Seeded before Parse so HasTopColors and HasBottomColors can enumerate without a null
			// when the Tops or Bottoms element is absent.
			TopColors = Array.Empty<ConfidenceItem<Color>>();
			BottomColors = Array.Empty<ConfidenceItem<Color>>();

			Parse(objectElem);
		}

		#endregion

		#region Properties

		public IEnumerable<ConfidenceItem<Color>> TopColors { get; private set; }
		public IEnumerable<ConfidenceItem<Color>> BottomColors { get; private set; }

		/// <summary>
		/// Stays 0.0 unless a Bag element carries a readable Likelihood attribute.
		/// </summary>
		public double BagConfidence { get; private set; }

		public MetadataObject MetadataObject { get; }

		public bool HasTopColors => TopColors.IsValid() && TopColors.Any();
		public bool HasBottomColors => BottomColors.IsValid() && BottomColors.Any();
		public bool HasBag => BagConfidence.IsValid();
		/// <summary>
		/// True when at least one of the three facets was reported, so callers can skip objects
		/// with no human data.
		/// </summary>
		public bool HasAny => HasTopColors || HasBottomColors || HasBag;

		#endregion

		#region Methods

		/// <summary>
		/// Requires a http://www.onvif.org/ver20/analytics/humanbody object element
		/// </summary>
		private void Parse(XElement objectElem)
		{
			// Optional
			GetTopColors(objectElem);
			GetBottomColors(objectElem);
			GetBagConfidence(objectElem);
		}

		/// <summary>
		/// Gets the top color(s), if they exist.
		/// </summary>
		private void GetTopColors(XElement objectElem)
		{
			// /tt:Tops/tt:Color/*[self::tt:X|self::tt:Y|self::tt:Z]
			var tops = objectElem
				.Descendants(XName.Get("Tops", "http://www.onvif.org/ver20/analytics/humanbody"))
				.FirstOrDefault();

			// Only the first Tops element is used. Descendants searches every depth, so a nested
			// Tops also counts.
			if (!tops.IsValid())
			{
				return;
			}

			// The Color elements are looked up in the ONVIF schema namespace, not in the
			// human-body namespace that Tops uses.
			var colorElems = tops.Descendants(XName.Get("Color", "http://www.onvif.org/ver10/schema"));
			if (!colorElems.IsValid() || !colorElems.Any())
			{
				return;
			}

			var parsedTopColors = new List<ConfidenceItem<Color>>();
			foreach (var colorElem in colorElems)
			{
				// A Color whose X, Y and Z cannot be read is skipped instead of failing the whole
				// list, and a missing Likelihood becomes 0.0.
				if (colorElem.GetXYZ(out var x, out var y, out var z))
				{
					if (!colorElem.GetAttribute("Likelihood", out double likelihood))
					{
						likelihood = 0.0;
					}
					var colorspace = Const.GetColorspace(colorElem, MetadataObject);
					var color = Const.ToColor(x, y, z, colorspace);
					var topColor = new ConfidenceItem<Color>(likelihood, color);
					parsedTopColors.Add(topColor);
				}
			}
			// Replaces the seeded array even if every color was skipped. A Tops with three
			// unreadable colors therefore yields an empty list, and HasTopColors stays false.
			TopColors = parsedTopColors;
		}

		/// <summary>
		/// Gets the bottom color(s), if they exist.
		/// </summary>
		private void GetBottomColors(XElement objectElem)
		{
			var bottoms = objectElem
				.Descendants(XName.Get("Bottoms", "http://www.onvif.org/ver20/analytics/humanbody"))
				.FirstOrDefault();

			// Follows the same rules as the Tops path: only the first Bottoms descendant, colors
			// in the schema namespace, and unreadable colors dropped.
			if (!bottoms.IsValid())
			{
				return;
			}

			var colorElems = bottoms.Descendants(XName.Get("Color", "http://www.onvif.org/ver10/schema"));
			if (!colorElems.IsValid() || !colorElems.Any())
			{
				return;
			}

			var parsedBottomColors = new List<ConfidenceItem<Color>>();
			foreach (var color in colorElems)
			{
				if (color.GetXYZ(out var x, out var y, out var z))
				{
					if (!color.GetAttribute("Likelihood", out double likelihood))
					{
						likelihood = 0.0;
					}
					var colorspace = Const.GetColorspace(color, MetadataObject);
					var rgb = Const.ToColor(x, y, z, colorspace);
					var bottomColor = new ConfidenceItem<Color>(likelihood, rgb);
					parsedBottomColors.Add(bottomColor);
				}
			}
			BottomColors = parsedBottomColors;
		}

		/// <summary>
		/// Gets whether the person has a bag (based on confidence), if that exists.
		/// </summary>
		private void GetBagConfidence(XElement objectElem)
		{
			var belongings = objectElem
				.Descendants(XName.Get("Belongings", "http://www.onvif.org/ver20/analytics/humanbody"))
				.FirstOrDefault();

			if (!belongings.IsValid())
			{
				return;
			}

			// Bag must be a direct child of Belongings, whereas Tops and Bottoms are found at any
			// depth.
			var bag = belongings.Element(XName.Get("Bag", "http://www.onvif.org/ver20/analytics/humanbody"));
			if (!bag.IsValid() || !bag.GetAttribute("Likelihood", out double likelihood))
			{
				return;
			}

			BagConfidence = likelihood;
		}

		#endregion
	}
}
