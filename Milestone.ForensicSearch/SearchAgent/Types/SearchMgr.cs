/*
 * Decides whether one detected object matches a set of search filters taken from init-only
 * selections. ResultIsValid first turns the selections into "should have" flags (HasFiltersSet).
 * It then computes a CalculatedResult from the item's object stream and records a "found" flag for
 * each active filter (SetItemsFound). Finally it combines the two sets of flags (DetermineFound).
 * All of these flags are instance fields that every call rewrites, so one instance evaluates one
 * item at a time, and HasFiltersSet must run before SetItemsFound reads the flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using VideoOS.Platform.Search.FilterValues;
using static Broker.Common.Extensions.IEnumerableExtensions;
using static Broker.Common.Extensions.ObjectExtensions;
using static Broker.Common.Extensions.StructExtensions;
using static Broker.Common.Services.MetadataParser.Types.Const;
using static Milestone.ForensicSearch.Services.MetadataSearcher.Types.MetadataObjectStream;

namespace Milestone.ForensicSearch.Services.SearchAgent.Types;

internal sealed class SearchMgr
{
	/// <summary>
	/// These identifiers stand for selectable object types, directions and options. They are
	/// matched only by equality, in MatchesObjectType, DirectionMatches, HasVehicleSelection and
	/// HasHumanSelection.
	/// </summary>
	public static Guid HumanId { get; } = new("D286CE58-9518-449A-9DFD-C3471689C749");

	public static Guid VehicleId { get; } = new("32CE9E20-99C6-4432-927D-69FCB6312B74");

	public static Guid BusId { get; } = new("B512C879-2A3A-42C2-8E7C-DF3D7D2FE85D");

	public static Guid CarId { get; } = new("1BB4EF00-2637-436F-8111-0888ED9F512B");

	public static Guid TruckId { get; } = new("73B4D29F-003E-45D8-9F08-7D28A9194507");

	public static Guid BicycleId { get; } = new("BB4D2DA9-9991-4C9E-9EBE-70302D34542C");

	public static Guid MotorcycleId { get; } = new("C97CADF8-4D44-4432-97D9-4A3792FE6522");

	public static Guid PickupTruckId { get; } = new("2C26D826-79B1-46FB-B22B-D0ED0FA1BB7A");

	public static Guid VanId { get; } = new("396AE905-D095-43CC-8E07-5D6B587EA65C");

	public static Guid LargeTruckId { get; } = new("A5BEEC71-F002-4A42-9DFE-68099E65C4A5");

	public static Guid OtherId { get; } = new("379F3086-3F79-4B3D-B9BA-20508C9B5800");

	public static Guid LeftId { get; } = new("32A7199B-5B57-4A1C-939D-57E1107A34AF");

	public static Guid UpId { get; } = new("0B4F44EA-8EEC-490D-873A-D558ABD822F6");

	public static Guid RightId { get; } = new("794753E5-54D3-4000-B015-BEDA8A277C59");

	public static Guid DownId { get; } = new("D13F588E-383E-4F1A-8526-CEBE9561496F");

	public static Guid IsCarryingBagId { get; } = new("99BB63B1-879B-4E03-B7F1-2D489DAFE471");

	/// <summary>
	/// Category flags for the current item. SetItemsFound recomputes them, and DetermineFound uses
	/// them to decide which color group applies.
	/// </summary>
	private bool _resultIsHuman;

	private bool _resultIsVehicle;

	/// <summary>
	/// The *Found fields record which active filters the current item satisfied. SetItemsFound
	/// resets all of them to false first, so no value leaks from a previous item.
	/// </summary>
	private bool _lowerBodyClothingColorConfidenceFound;

	private bool _lowerBodyClothingColorFound;

	private bool _humanHasBagFound;

	private bool _vehicleColorConfidenceFound;

	private bool _vehicleColorFound;

	private bool _objectConfidenceFound;

	private bool _objectDirectionFound;

	private bool _objectTypeFound;

	private bool _regionFilterFound;

	/// <summary>
	/// The _shouldHave* fields mark which filters are active. HasFiltersSet assigns them on every
	/// call from the current selections.
	/// </summary>
	private bool _shouldHaveLowerBodyClothingColorConfidence;

	private bool _shouldHaveLowerBodyClothingColors;

	private bool _shouldHaveHumanHasBag;

	private bool _shouldHaveVehicleColorConfidence;

	private bool _shouldHaveVehicleColors;

	private bool _shouldHaveObjectConfidence;

	private bool _shouldHaveObjectDirection;

	private bool _shouldHaveObjectType;

	private bool _shouldHaveRegionFilter;

	private bool _shouldHaveTimeInScene;

	private bool _shouldHaveUpperBodyClothingColorConfidence;

	private bool _shouldHaveUpperBodyClothingColors;

	private bool _timeInSceneFound;

	private bool _upperBodyClothingColorConfidenceFound;

	private bool _upperBodyClothingColorFound;

	/// <summary>
	/// Selections supplied by the caller. The confidence and time values count as active only when
	/// their IsValid extension accepts them.
	/// </summary>
	public required RegionSelection RegionFilter { get; init; }

	public required IEnumerable<Guid> ObjectTypes { get; init; }

	public required double ObjectConfidence { get; init; }

	public required IEnumerable<Guid> HumanHasBag { get; init; }

	public required double HumanHasBagConfidence { get; init; }

	public required IEnumerable<Color> VehicleColors { get; init; }

	public required double VehicleColorConfidence { get; init; }

	public required IEnumerable<Color> UpperBodyClothingColors { get; init; }

	public required double UpperBodyClothingColorConfidence { get; init; }

	public required IEnumerable<Color> LowerBodyClothingColors { get; init; }

	public required double LowerBodyClothingColorConfidence { get; init; }

	public required IEnumerable<Guid> ObjectDirections { get; init; }

	public required double TimeInScene { get; init; }

	/// <summary>
	/// Returns false at once when no object type is selected. Otherwise it rebuilds the active
	/// flags, evaluates the item and combines the results.
	/// </summary>
	public bool ResultIsValid(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MetadataObjectItem objectItem)
	{
		// Object types are always active once HasFiltersSet passes, so it fails only when
		// ObjectTypes is empty or rejected by HasSelections.
		if (!HasFiltersSet())
		{
			return false;
		}
		SetItemsFound(objectItem);
		return DetermineFound();
	}

	private bool HasFiltersSet()
	{
		var anyFilterSet = false;
		// Computed up front because color filters are gated by category. Vehicle colors are active
		// only with a vehicle type selected, clothing colors only with Human selected.
		var humanSelected = HasHumanSelection();
		var vehicleSelected = HasVehicleSelection();
		anyFilterSet |= ActivateFilter(ref _shouldHaveObjectType, HasSelections(ObjectTypes));
		// Object type is mandatory. Returning here skips the remaining assignments, but
		// ResultIsValid then returns false, so the stale flags are never read.
		if (!_shouldHaveObjectType)
		{
			return false;
		}
		anyFilterSet |= ActivateFilter(ref _shouldHaveRegionFilter, RegionFilter.IsValid());
		anyFilterSet |= ActivateFilter(ref _shouldHaveObjectConfidence, _shouldHaveObjectType && ObjectConfidence.IsValid());
		// Only whether HumanHasBag has entries matters here. Its contents are never compared
		// later.
		anyFilterSet |= ActivateFilter(ref _shouldHaveHumanHasBag, HasSelections(HumanHasBag));
		anyFilterSet |= ActivateColorFilters(VehicleColors, VehicleColorConfidence, vehicleSelected, ref _shouldHaveVehicleColors, ref _shouldHaveVehicleColorConfidence);
		anyFilterSet |= ActivateColorFilters(UpperBodyClothingColors, UpperBodyClothingColorConfidence, humanSelected, ref _shouldHaveUpperBodyClothingColors, ref _shouldHaveUpperBodyClothingColorConfidence);
		anyFilterSet |= ActivateColorFilters(LowerBodyClothingColors, LowerBodyClothingColorConfidence, humanSelected, ref _shouldHaveLowerBodyClothingColors, ref _shouldHaveLowerBodyClothingColorConfidence);
		anyFilterSet |= ActivateFilter(ref _shouldHaveObjectDirection, HasSelections(ObjectDirections));
		// The non-short-circuit | ensures the time-in-scene flag is always reassigned; with ||, a
		// true anyFilterSet would leave it stale. After the object-type check anyFilterSet is
		// already true, so this returns true.
		return anyFilterSet | ActivateFilter(ref _shouldHaveTimeInScene, TimeInScene.IsValid());
	}

	private void SetItemsFound(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MetadataObjectItem objectItem)
	{
		_resultIsHuman = false;
		_resultIsVehicle = false;
		_regionFilterFound = _objectTypeFound = _objectConfidenceFound = _humanHasBagFound = _objectDirectionFound = _timeInSceneFound = false;
		_vehicleColorFound = _vehicleColorConfidenceFound = _upperBodyClothingColorFound = _upperBodyClothingColorConfidenceFound = _lowerBodyClothingColorFound = _lowerBodyClothingColorConfidenceFound = false;
		// If the calculated result is invalid, every found flag stays false. Object type is always
		// requested, so DetermineFound then rejects the item.
		var calculatedResult = objectItem.ObjectStream.Calculate();
		if (!calculatedResult.IsValid())
		{
			return;
		}
		_resultIsHuman = MatchesHumanCategory(calculatedResult);
		_resultIsVehicle = MatchesVehicleCategory(calculatedResult);
		if (_shouldHaveRegionFilter)
		{
			_regionFilterFound = EvaluateRegionFilter(calculatedResult);
		}
		if (_shouldHaveObjectType)
		{
			_objectTypeFound = EvaluateObjectTypes(calculatedResult);
		}
		if (_shouldHaveObjectConfidence)
		{
			_objectConfidenceFound = EvaluateObjectConfidence(calculatedResult);
		}
		if (_shouldHaveHumanHasBag)
		{
			// The bag filter passes only for human results whose BagConfidence reaches
			// HumanHasBagConfidence, for example 0.7 against 0.6.
			_humanHasBagFound = _resultIsHuman && calculatedResult.BagConfidence >= HumanHasBagConfidence;
		}
		// Each color group compares its own color list from the result (object, top or bottom
		// colors) with the matching selection and threshold.
		EvaluateColorFilters(calculatedResult.ObjectColors, VehicleColors, VehicleColorConfidence, _shouldHaveVehicleColors, _shouldHaveVehicleColorConfidence, ref _vehicleColorFound, ref _vehicleColorConfidenceFound);
		EvaluateColorFilters(calculatedResult.TopColors, UpperBodyClothingColors, UpperBodyClothingColorConfidence, _shouldHaveUpperBodyClothingColors, _shouldHaveUpperBodyClothingColorConfidence, ref _upperBodyClothingColorFound, ref _upperBodyClothingColorConfidenceFound);
		EvaluateColorFilters(calculatedResult.BottomColors, LowerBodyClothingColors, LowerBodyClothingColorConfidence, _shouldHaveLowerBodyClothingColors, _shouldHaveLowerBodyClothingColorConfidence, ref _lowerBodyClothingColorFound, ref _lowerBodyClothingColorConfidenceFound);
		if (_shouldHaveObjectDirection)
		{
			_objectDirectionFound = EvaluateObjectDirection(calculatedResult);
		}
		if (_shouldHaveTimeInScene)
		{
			// Takes the whole item rather than the calculated result, because it needs the item's
			// start and end times.
			_timeInSceneFound = EvaluateTimeInScene(objectItem);
		}
	}

	/// <summary>
	/// Marks each mask cell of the object that lies in the region and was crossed. It then flags
	/// one matched cell as the first match and reports whether any cell matched. This mutates the
	/// mask stored in calculatedObject.
	/// </summary>
	private bool EvaluateRegionFilter(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		var regionFilterFound = false;
		var regionSelection = RegionFilter;
		// Builds an integer grid from the selection's mask string using its Height and Width.
		int[,] regionFilterMask = global::Broker.Common.Services.MetadataParser.Types.Const.Create2dMaskFromString(regionSelection.Mask, regionSelection.Size.Height, regionSelection.Size.Width);
		calculatedObject.Mask.ForEach(delegate(int row, int col)
		{
			// Scales the object's cell index to the region grid by integer proportion. For
			// example, with a 10-row region and a 20-row object mask, row 15 maps to 15 * 10 / 20
			// = 7.
			var regionValue = regionFilterMask[row * regionFilterMask.GetLength(0) / calculatedObject.Mask.GetLength(0), col * regionFilterMask.GetLength(1) / calculatedObject.Mask.GetLength(1)];
			var maskItem = calculatedObject.Mask[row, col];
			// A cell counts only when the region value is 0 and the object's cell was crossed.
			if (regionValue == 0 && maskItem.Crossed)
			{
				calculatedObject.Mask[row, col].IsFilterMatch = true;
				if (!regionFilterFound)
				{
					regionFilterFound = true;
				}
			}
		});
		// Among cells with IsFilterMatch set, FirstOrDefaultSmallestAndModify chooses by CrossedAt
		// ticks. It sets IsFirstFilterMatch through the ref delegate so the change lands on the
		// stored cell.
		calculatedObject.Mask.FirstOrDefaultSmallestAndModify((global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MaskItem x) => x.IsFilterMatch, (global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MaskItem x) => x.CrossedAt.Ticks, delegate(ref global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MaskItem x)
		{
			x.IsFirstFilterMatch = true;
		});
		return regionFilterFound;
	}

	/// <summary>
	/// Any one selected type matching is enough. Confidence is not considered here.
	/// </summary>
	private bool EvaluateObjectTypes(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		foreach (var objectType in ObjectTypes.OrEmpty())
		{
			if (MatchesObjectType(objectType, calculatedObject))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Human, Vehicle and Other are checked against the class list, while specific vehicle kinds
	/// are checked against VehicleTypes. An unknown identifier never matches.
	/// </summary>
	private static bool MatchesObjectType(Guid typeId, global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		if (typeId == HumanId)
		{
			return calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Item == ClassTypes.Human);
		}
		if (typeId == VehicleId)
		{
			return calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Item == ClassTypes.Vehicle);
		}
		if (typeId == OtherId)
		{
			return calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Item == ClassTypes.Other);
		}
		if (typeId == BusId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Bus);
		}
		if (typeId == CarId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Car);
		}
		if (typeId == TruckId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Truck);
		}
		if (typeId == BicycleId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Bicycle);
		}
		if (typeId == MotorcycleId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Motorcycle);
		}
		if (typeId == PickupTruckId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.PickupTruck);
		}
		if (typeId == VanId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.Van);
		}
		if (typeId == LargeTruckId)
		{
			return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Item == VehicleType.LargeTruck);
		}
		return false;
	}

	/// <summary>
	/// Passes if any class or vehicle-type entry reaches ObjectConfidence, whichever type it is.
	/// With Car selected, a Human entry at 0.9 satisfies a 0.8 threshold even when the Car entry is
	/// at 0.3.
	/// </summary>
	private bool EvaluateObjectConfidence(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		if (calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Confidence >= ObjectConfidence))
		{
			return true;
		}
		return calculatedObject.VehicleTypes.Any((global::Broker.Common.Types.ConfidenceItem<VehicleType> x) => x.Confidence >= ObjectConfidence);
	}

	/// <summary>
	/// Entries below the threshold are skipped; for example, with a minimum of 0.5, an entry at 0.4
	/// is ignored. The rest are snapped by BasicColorPicker.FindClosestColor, and the snapped color
	/// must appear in the selection.
	/// </summary>
	private static bool MatchesColor(IEnumerable<global::Broker.Common.Types.ConfidenceItem<Color>> colors, IEnumerable<Color> selectedColors, double minimumConfidence)
	{
		foreach (var color in colors)
		{
			if (color.Confidence < minimumConfidence)
			{
				continue;
			}
			var item = global::Milestone.ForensicSearch.Controls.BasicColorPicker.FindClosestColor(color.Item);
			if (selectedColors.OrEmpty().Contains(item))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ignores which colors were selected. Whenever MatchesColor succeeds, this also succeeds,
	/// because the matching entry already reached the same threshold.
	/// </summary>
	private static bool HasColorConfidence(IEnumerable<global::Broker.Common.Types.ConfidenceItem<Color>> colors, double minimumConfidence)
	{
		return colors.Any((global::Broker.Common.Types.ConfidenceItem<Color> x) => x.Confidence >= minimumConfidence);
	}

	private bool EvaluateObjectDirection(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		foreach (var objectDirection in ObjectDirections.OrEmpty())
		{
			if (DirectionMatches(objectDirection, calculatedObject.Direction))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each selected direction also accepts its two diagonals, so Left matches Left, UpLeft and
	/// DownLeft. An unknown identifier matches nothing.
	/// </summary>
	private static bool DirectionMatches(Guid directionId, Directions direction)
	{
		if (directionId == LeftId)
		{
			return direction switch
			{
				Directions.Left or Directions.UpLeft or Directions.DownLeft => true, 
				_ => false, 
			};
		}
		if (directionId == UpId)
		{
			return direction switch
			{
				Directions.Up or Directions.UpLeft or Directions.UpRight => true, 
				_ => false, 
			};
		}
		if (directionId == RightId)
		{
			return direction switch
			{
				Directions.Right or Directions.UpRight or Directions.DownRight => true, 
				_ => false, 
			};
		}
		if (directionId == DownId)
		{
			return direction switch
			{
				Directions.Down or Directions.DownLeft or Directions.DownRight => true, 
				_ => false, 
			};
		}
		return false;
	}

	private bool EvaluateTimeInScene(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.MetadataObjectItem objectItem)
	{
		// Compares the item's duration in seconds with the threshold. A 12.5-second span passes a
		// TimeInScene of 10.
		return (objectItem.EndTime - objectItem.StartTime).TotalSeconds >= TimeInScene;
	}

	private bool DetermineFound()
	{
		// Every active non-color filter must pass before colors are considered.
		if (!GroupMatches((_shouldHaveRegionFilter, _regionFilterFound), (_shouldHaveObjectType, _objectTypeFound), (_shouldHaveObjectConfidence, _objectConfidenceFound), (_shouldHaveHumanHasBag, _humanHasBagFound), (_shouldHaveObjectDirection, _objectDirectionFound), (_shouldHaveTimeInScene, _timeInSceneFound)))
		{
			return false;
		}
		var vehicleColorFiltersRequested = _shouldHaveVehicleColors || _shouldHaveVehicleColorConfidence;
		var clothingColorFiltersRequested = _shouldHaveUpperBodyClothingColors || _shouldHaveUpperBodyClothingColorConfidence || _shouldHaveLowerBodyClothingColors || _shouldHaveLowerBodyClothingColorConfidence;
		// With no color filter active, the non-color filters alone decide.
		if (!vehicleColorFiltersRequested && !clothingColorFiltersRequested)
		{
			return true;
		}
		var vehicleColorsMatch = GroupMatches((_shouldHaveVehicleColors, _vehicleColorFound), (_shouldHaveVehicleColorConfidence, _vehicleColorConfidenceFound));
		var clothingColorsMatch = GroupMatches((_shouldHaveUpperBodyClothingColors, _upperBodyClothingColorFound), (_shouldHaveUpperBodyClothingColorConfidence, _upperBodyClothingColorConfidenceFound), (_shouldHaveLowerBodyClothingColors, _lowerBodyClothingColorFound), (_shouldHaveLowerBodyClothingColorConfidence, _lowerBodyClothingColorConfidenceFound));
		var humanSelected = HasHumanSelection();
		var vehicleSelected = HasVehicleSelection();
		var categoryMatched = false;
		var colorsMatched = false;
		// A category counts only when it was both selected and detected, and its color group must
		// then match unless it has no color filter. Either category succeeding is enough. For
		// example, with Human and Car selected, clothing colors set and a result that is only a
		// vehicle, the vehicle branch passes because no vehicle color filter is active.
		if (humanSelected && _resultIsHuman)
		{
			categoryMatched = true;
			colorsMatched |= !clothingColorFiltersRequested || clothingColorsMatch;
		}
		if (vehicleSelected && _resultIsVehicle)
		{
			categoryMatched = true;
			colorsMatched |= !vehicleColorFiltersRequested || vehicleColorsMatch;
		}
		// If the result fits no selected category, colors are not applied and the item passes.
		return !categoryMatched || colorsMatched;
	}

	/// <summary>
	/// Unrequested filters are ignored. An empty argument list yields true.
	/// </summary>
	private static bool GroupMatches(params (bool Requested, bool Found)[] filters)
	{
		foreach (var (requested, found) in filters)
		{
			if (requested && !found)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Assigns the flag and returns the same value, so callers can set the flag and OR it into a
	/// running result in one expression.
	/// </summary>
	private static bool ActivateFilter(ref bool shouldHaveFilter, bool isActive)
	{
		shouldHaveFilter = isActive;
		return isActive;
	}

	private bool HasHumanSelection()
	{
		return ObjectTypes.OrEmpty().Contains(HumanId);
	}

	private bool HasVehicleSelection()
	{
		// Accepts the generic Vehicle or any specific vehicle kind. Other is not treated as a
		// vehicle.
		return ObjectTypes.OrEmpty().Any((Guid typeId) => typeId == VehicleId || typeId == BusId || typeId == CarId || typeId == TruckId || typeId == BicycleId || typeId == MotorcycleId || typeId == PickupTruckId || typeId == VanId || typeId == LargeTruckId);
	}

	/// <summary>
	/// The confidence flag is active only when the color flag is. Only the color flag is returned,
	/// so a confidence value alone does not count as an active filter.
	/// </summary>
	private static bool ActivateColorFilters(IEnumerable<Color> selectedColors, double minimumConfidence, bool categorySelected, ref bool shouldHaveColors, ref bool shouldHaveConfidence)
	{
		shouldHaveColors = categorySelected && HasSelections(selectedColors);
		shouldHaveConfidence = shouldHaveColors && minimumConfidence.IsValid();
		return shouldHaveColors;
	}

	/// <summary>
	/// A selection counts only when it passes the IsValid extension and has at least one element.
	/// </summary>
	private static bool HasSelections<T>(IEnumerable<T> values)
	{
		if (values.IsValid())
		{
			return values.Any();
		}
		return false;
	}

	/// <summary>
	/// Found flags for inactive filters are left untouched, so they keep the false set by
	/// SetItemsFound.
	/// </summary>
	private static void EvaluateColorFilters(IEnumerable<global::Broker.Common.Types.ConfidenceItem<Color>> sourceColors, IEnumerable<Color> selectedColors, double minimumConfidence, bool shouldHaveColors, bool shouldHaveConfidence, ref bool colorFound, ref bool confidenceFound)
	{
		if (shouldHaveColors)
		{
			colorFound = MatchesColor(sourceColors, selectedColors, minimumConfidence);
		}
		if (shouldHaveConfidence)
		{
			confidenceFound = HasColorConfidence(sourceColors, minimumConfidence);
		}
	}

	private static bool MatchesHumanCategory(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		return calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Item == ClassTypes.Human);
	}

	/// <summary>
	/// A result is a vehicle if it has a Vehicle class entry, or any vehicle-type entry at all
	/// regardless of its class.
	/// </summary>
	private static bool MatchesVehicleCategory(global::Milestone.ForensicSearch.Services.MetadataSearcher.Types.CalculatedResult calculatedObject)
	{
		if (!calculatedObject.ObjectTypes.Any((global::Broker.Common.Types.ConfidenceItem<ClassTypes> x) => x.Item == ClassTypes.Vehicle))
		{
			return calculatedObject.VehicleTypes.Any();
		}
		return true;
	}
}
