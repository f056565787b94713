/*
 * Wraps one tracked metadata object as a search result that the VideoOS search framework shows as
 * video. The constructor runs the object's stream calculation once and flattens its direction,
 * frame count, object and vehicle types, colors and carrying confidence into title/value pairs.
 * GetPropertiesAsync puts the object id first and appends those pairs on every call.
 * GetBoundingShapesAsync recalculates the stream on each call and outlines the tracked position
 * nearest the requested time. The result carries no metadata objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Threading;
using System.Threading.Tasks;
using VideoOS.Platform;
using VideoOS.Platform.Search;
using VideoOS.Platform.Search.Results;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Milestone.ForensicSearch.Services.MetadataSearcher.Types;
using System.Globalization;
using Milestone.ForensicSearch.Resources.Locales;
using Broker.Common.Types;
using Broker.Common.Extensions;
using Milestone.ForensicSearch.Controls;

namespace Milestone.ForensicSearch.Services.SearchAgent.Types
{
	internal sealed class ForensicResultDataItem
	: SearchResultDataItem
	{
		/// <summary>
		/// Type identifier shared by every instance of this result class.
		/// </summary>
		public static readonly Guid ForensicResultDataItemType = Guid.Parse("D7C45142-0AFD-4F64-827C-CA7B775FCB8C");

		private readonly MetadataObjectItem _objectItem;
		/// <summary>
		/// Titles repeat, one row per object type, vehicle type or color, so the pairs are kept as
		/// an ordered list rather than keyed by title.
		/// </summary>
		private readonly List<KeyValuePair<string, string>> _properties;

		/// <summary>
		/// Required init properties must be set in the object initializer, after the constructor
		/// has already imported the properties.
		/// </summary>
		public required Item MetadataItem { get; init; }
		public required int ObjectId { get; init; }

		public ForensicResultDataItem(Guid id, MetadataObjectItem objectItem)
		: base(id)
		{
			_properties = [];
			SearchResultUserControlType = SearchResultUserControlTypes.Video;
			_objectItem = objectItem;
			// ImportProperties reads _objectItem, so it must run after that field is assigned.
			ImportProperties();
		}

		private void ImportProperties()
		{
			var calc = _objectItem.ObjectStream.Calculate();
			// With an invalid calculation the list stays empty and only the object id is shown.
			if (!calc.IsValid())
			{
				return;
			}

			if (calc.Direction.IsValid())
				_properties.Add(new(Strings.DirectionTitle, $"{calc.Direction}"));

			if (calc.FramesAnalyzed.IsValid())
				_properties.Add(new(Strings.FramesAnalyzedTitle, $"{calc.FramesAnalyzed}"));

			if (calc.ObjectTypes.Any())
			{
				// The carrying row is added only when bag confidence is above zero, and only
				// inside this block, so it also needs at least one object type.
				bool hasCarryTypes = calc.BagConfidence > 0;
				foreach (var pair in calc.ObjectTypes)
				{
					string title = Strings.ObjectTypeTitle;
					// A confidence of 0.8734 gives " / 87.34%", and NaN gives no suffix. Invariant
					// formatting keeps the decimal point independent of the UI culture.
					string confidence = (double.IsNaN(pair.Confidence) ? string.Empty : FormattableString.Invariant($" / {pair.Confidence * 100d:F2}%"));
					string content = FormattableString.Invariant($"{pair.Item}{confidence}");

					_properties.Add(new(title, content));
				}

				if (hasCarryTypes)
				{
					string title = Strings.IsCarryingTitle;
					string confidence = (double.IsNaN(calc.BagConfidence) ? string.Empty : FormattableString.Invariant($"{calc.BagConfidence * 100d:F2}%"));

					_properties.Add(new(title, confidence));
				}
			}

			if (calc.VehicleTypes.Any())
			{
				foreach (var pair in calc.VehicleTypes)
				{
					string title = Strings.VehicleTypeTitle;
					string confidence = (double.IsNaN(pair.Confidence) ? string.Empty : FormattableString.Invariant($" / {pair.Confidence * 100d:F2}%"));
					string content = FormattableString.Invariant($"{pair.Item}{confidence}");

					_properties.Add(new(title, content));
				}
			}

			if (calc.TopColors.Any())
			{
				foreach (var pair in calc.TopColors)
				{
					string title = Strings.TopColorTitle;
					string confidence = (double.IsNaN(pair.Confidence) ? string.Empty : FormattableString.Invariant($" / {pair.Confidence * 100d:F2}%"));
					// Colors are shown by their friendly names from BasicColorPicker, not as raw
					// values.
					string content = FormattableString.Invariant($"{BasicColorPicker.FriendlyName(pair.Item)}{confidence}");

					_properties.Add(new(title, content));
				}
			}

			if (calc.BottomColors.Any())
			{
				foreach (var pair in calc.BottomColors)
				{
					string title = Strings.BottomColorTitle;
					string confidence = (double.IsNaN(pair.Confidence) ? string.Empty : FormattableString.Invariant($" / {pair.Confidence * 100d:F2}%"));
					string content = FormattableString.Invariant($"{BasicColorPicker.FriendlyName(pair.Item)}{confidence}");

					_properties.Add(new(title, content));
				}
			}

			if (calc.ObjectColors.Any())
			{
				foreach (var pair in calc.ObjectColors)
				{
					// Object colors are listed under the vehicle color title.
					string title = Strings.VehicleColorTitle;
					string confidence = (double.IsNaN(pair.Confidence) ? string.Empty : FormattableString.Invariant($" / {pair.Confidence * 100d:F2}%"));
					string content = FormattableString.Invariant($"{BasicColorPicker.FriendlyName(pair.Item)}{confidence}");

					_properties.Add(new(title, content));
				}
			}
		}

		protected override Task<ICollection<ResultProperty>> GetPropertiesAsync(CancellationToken token)
		{
			// The object id row comes first and is formatted with the invariant culture.
			var properties = new System.Collections.ObjectModel.Collection<ResultProperty>() {
				new(Strings.ObjectIdTitle, ObjectId.ToString(CultureInfo.InvariantCulture))
			};
			
			foreach (var pair in _properties)
			{
				properties.Add(new(pair.Key, pair.Value));
			}

			return Task.FromResult<ICollection<ResultProperty>>(properties);
		}

		protected override Task<ICollection<BoundingShape>> GetBoundingShapesAsync(DateTime time, CancellationToken cancellationToken)
		{
			var calc = _objectItem.ObjectStream.Calculate();
			if (!calc.IsValid())
			{
				return Task.FromResult<ICollection<BoundingShape>>([]);
			}

			// We must use this because otherwise "time" will be treated as "Utc"...
			var offsetTime = (DateTimeOffset)time;

			// Picks the position whose time is closest in absolute ticks. For positions at 10.0 s
			// and 10.4 s and a request at 10.3 s, the differences are 0.3 s and 0.1 s, so the 10.4
			// s position wins.
			var pos = calc.Positions.FindSmallest(x => Math.Abs((x.Time - offsetTime).Ticks));
			List<BoundingShape> lst = new(1);

			// Normalized coordinates are copied straight into one yellow rectangle.
			lst.Add(new RectangleBoundingShape()
			{
				LineColor = System.Windows.Media.Colors.Yellow,
				X = pos.NormalizedPosition.X,
				Y = pos.NormalizedPosition.Y,
				Width = pos.NormalizedPosition.Width,
				Height = pos.NormalizedPosition.Height
			});

			return Task.FromResult<ICollection<BoundingShape>>(lst);
		}

		protected override Task<ICollection<SearchResultDataMetadataObjects>> GetMetadataObjectsAsync(CancellationToken cancellationToken)
		{
			// Always returns an empty collection.
			List<SearchResultDataMetadataObjects> lst = [];

			return Task.FromResult<ICollection<SearchResultDataMetadataObjects>>(lst);
		}
	}
}
