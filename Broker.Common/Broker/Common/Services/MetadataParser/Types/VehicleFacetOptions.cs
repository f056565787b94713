/*
 * Extracts vehicle type candidates, each with a likelihood, from an object element.
 * GetVehicleTypes rebuilds the list, preferring vendor VehicleType entries under VehicleInfo. It
 * falls back to the ONVIF Type element only when no such entries exist. HasVehicleType and HasAny
 * report whether any candidate was kept.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

#pragma warning disable CA1716 // Types with same keyword as Namespace
namespace Broker.Common.Services.MetadataParser.Types
#pragma warning restore CA1716 // Types with same keyword as Namespace
{
	public sealed class VehicleFacetOptions
	{
		#region Globals

		private readonly ILogPipeService _logger;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">An instance of <see cref="ILogPipeService"/></param>
		/// <param name="objectElem">http://www.onvif.org/ver10/schema</param>
		public VehicleFacetOptions(ILogPipeService logger, MetadataObject metadataObject, XElement objectElem)
		{
			_logger = logger ?? throw new ArgumentNullException(nameof(logger));
			MetadataObject = metadataObject ?? throw new ArgumentNullException(nameof(metadataObject));

			Parse(objectElem);
		}

		#endregion

		#region Properties

		public MetadataObject MetadataObject { get; }

		public IReadOnlyCollection<ConfidenceItem<Const.VehicleType>> VehicleTypes { get; private set; }
			= Array.Empty<ConfidenceItem<Const.VehicleType>>();

		[MemberNotNullWhen(true, nameof(VehicleTypes))]
		public bool HasVehicleType => VehicleTypes.IsValid() && VehicleTypes.Any();
		public bool HasAny => HasVehicleType;

		#endregion

		#region Methods

		/// <summary>
		/// Requires a http://www.onvif.org/ver10/schema object element
		/// </summary>
		private void Parse(XElement objectElem)
		{
			GetVehicleTypes(objectElem);
		}

		private void GetVehicleTypes(XElement objectElem)
		{
			// Reset first so that every early return leaves an empty list.
			VehicleTypes = Array.Empty<ConfidenceItem<Const.VehicleType>>();

			var vehicleInfoElem = objectElem
				.Descendants(XName.Get("VehicleInfo", "http://www.onvif.org/ver10/schema"))
				.FirstOrDefault();

			if (!vehicleInfoElem.IsValid())
			{
				return;
			}

			var parentElem = vehicleInfoElem.Element(XName.Get("Type", "http://www.onvif.org/ver10/schema"));
			// A Type child is required even when vendor VehicleType entries are present. Without
			// it, no types are reported.
			if (!parentElem.IsValid())
			{
				return;
			}

			var vehicleTypeElems = vehicleInfoElem.Elements(
				XName.Get("VehicleType", "http://www.motorolasolutions.com/onvif/analytics"));
			// VehicleType entries are direct children of VehicleInfo, not of Type. The newer
			// namespace is tried first, and the older one only when the newer one yields nothing.
			if (!vehicleTypeElems.IsValid() || !vehicleTypeElems.Any())
			{
				// Retry old version
				vehicleTypeElems = vehicleInfoElem.Elements(
					XName.Get("VehicleType", "http://www.motorolasolutions.com/onvif/ver10/analytics"));
			}

			var vehicleTypes = new List<ConfidenceItem<Const.VehicleType>>();

			// Adds one candidate when the element text names a VehicleType member. Unmatched text
			// is skipped, a missing Likelihood becomes 0.0, and duplicates are kept as separate
			// entries.
			bool TryAdd(XElement? elem)
			{
				if (!elem.IsValid())
				{
					return false;
				}

				if (!Enum.TryParse(elem.Value, out Const.VehicleType vehicleType))
				{
					return false;
				}

				if (!elem.GetAttribute("Likelihood", out double likelihood))
				{
					likelihood = 0.0;
				}

				var vehicle = new ConfidenceItem<Const.VehicleType>(likelihood, vehicleType);
				vehicleTypes.Add(vehicle);

				return true;
			}

			if (vehicleTypeElems.IsValid() && vehicleTypeElems.Any())
			{
				foreach (var vehicleTypeElem in vehicleTypeElems)
				{
					TryAdd(vehicleTypeElem);
				}
			}
			else
			{
				// With no vendor entries, the ONVIF Type element itself is the single candidate. A
				// VehicleInfo with a Type and two vendor VehicleType children instead yields up to
				// two items from the children, and the Type text is ignored.
				TryAdd(parentElem);
			}

			VehicleTypes = vehicleTypes;
		}

		#endregion
	}
}
