/*
 * Defines a forensic search plugin with its filter panel, and runs searches by streaming metadata
 * objects for each selected video item and reporting those that pass the user's filters. The
 * constructor builds the filter items, adds them to SearchCapabilities and keeps each item's
 * SearchFilterId in a field. FiltersMatch later uses those ids as keys to read the chosen values
 * back out of FilterOptions. Search subscribes to one result stream per related metadata item,
 * filters each object through FiltersMatch on one shared event-loop thread, and hands matches to
 * ReportResults, which builds a ForensicResultDataItem and fires it. Search blocks its caller
 * until every stream has ended or the token is cancelled.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.ConfigInfo;
using Broker.Common.Services.ConfigInfo.Types;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Broker.Milestone.Plugins.Client.SearchTypes.FilterItems;
using Broker.Milestone.Services.MipVersion;
using Broker.Milestone.Services.MipVersion.Types.Primitives;
using Broker.Milestone.Types;
using Milestone.ForensicSearch.Controls;
using Milestone.ForensicSearch.Models;
using Milestone.ForensicSearch.Properties;
using Milestone.ForensicSearch.Resources.Locales;
using Milestone.ForensicSearch.Services.MetadataSearcher;
using Milestone.ForensicSearch.Services.MetadataSearcher.Types;
using Milestone.ForensicSearch.Services.SearchAgent.Types;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Services.MetadataParser.Types;
using VideoOS.Platform;
using VideoOS.Platform.Search.FilterConfigurations;
using VideoOS.Platform.Search.FilterValues;

namespace Milestone.ForensicSearch.Services.SearchAgent;

/// <summary>
/// Apart from the filter ids, all fields are readonly services; each Search call keeps its counter,
/// scheduler and subscriptions in locals.
/// </summary>
internal sealed class SearchAgentPlugin : SCSearchPlugin
{
    private readonly ILogPipeService<SearchAgentPlugin> _logger;
    private readonly IMetadataSearcherService _metadataSearcher;
    private readonly IMipVersionService       _mipVersion;
    /// <summary>
    /// Each Guid below is the SearchFilterId of one filter item built in the constructor;
    /// FiltersMatch and GetSelectedObjectTypes use it as the key to find that filter's value in
    /// FilterOptions.
    /// </summary>
    private readonly Guid                     _lowerBodyClothingColorConfidenceId;
    private readonly Guid                     _lowerBodyClothingColorId;
    private readonly Guid                     _humanHasBagId;
    private readonly Guid                     _humanHasBagConfidenceId;
    private readonly Guid                     _vehicleColorConfidenceId;
    private readonly Guid                     _vehicleColorId;
    private readonly Guid                     _objectConfidenceId;
    private readonly Guid                     _objectDirectionId;
    private readonly Guid                     _objectTypeId;
    private readonly Guid                     _regionFilterId;
    private readonly Guid                     _timeInSceneId;
    private readonly Guid                     _upperBodyClothingColorConfidenceId;
    private readonly Guid                     _upperBodyClothingColorId;
    private readonly IUtilitiesService        _utilities;

    /// <summary>
    /// Fixed plugin id; ReportResults also passes it into the generation of each result id.
    /// </summary>
    public override Guid Id { get; } = Guid.Parse("A46DE5DF-A98A-45E9-A7D2-E081C5ED700D");

    public override string Name { get; } = Strings.ForensicSearchTitle;

    /// <summary>
    /// Builds every filter item, registers the items in display order and stores their ids. When
    /// the "broker" settings fail IsValid, it logs the problem and throws
    /// InvalidOperationException, so the plugin is never created without them.
    /// </summary>
    public SearchAgentPlugin(IMetadataSearcherService metadataSearcher,
                             IUtilitiesService        utilities,
                             ILogPipeService<SearchAgentPlugin> logger,
                             IConfigInfoService configInfo,
                             IMipVersionService mipVersion)
    {
        _metadataSearcher = metadataSearcher;
        this._utilities      = utilities;
        _logger           = logger;
        _mipVersion       = mipVersion;

        SearchCapabilities = new SearchCapabilities();

        var brokerSettings = configInfo.Get<BrokerSettings>(key: "broker");

        if (brokerSettings.IsValid() == false)
        {
            _logger.LogError("BrokerSettings not found in config info");

            throw new InvalidOperationException(message: "BrokerSettings not found in config info");
        }

        // Debug filter item
        var debugFilterItem = new CustomFilterItem(Guid.NewGuid()) { SearchFilterName = "00. " + Strings.DebugEnabledMsg };

        // Region filter item
        var regionFilterItem = new RegionFilterItem { SearchFilterName = "01. " + Strings.RegionFilterTitle };

        // Object type filter item
        var objectTypeFilterItem = new CheckboxFilterItem { SearchFilterName = "02. " + Strings.ObjectTypeTitle };

        // Human and vehicle start checked and the narrower vehicle kinds start unchecked, so a
        // fresh search covers humans and vehicles until the user changes the boxes.
        objectTypeFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.HumanId,
                                                                                       label: Strings.HumanTitle,
                                                                                       defaultValue: true));

        objectTypeFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.VehicleId,
                                                                                       label: Strings.VehicleTitle,
                                                                                       defaultValue: true));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.BusId,
                                                                                 label: Strings.BusTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.CarId,
                                                                                 label: Strings.CarTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.TruckId,
                                                                                 label: Strings.TruckTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.PickupTruckId,
                                                                                 label: Strings.PickupTruckTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.LargeTruckId,
                                                                                 label: Strings.LargeTruckTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.BicycleId,
                                                                                 label: Strings.BicycleTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.MotorcycleId,
                                                                                 label: Strings.MotorcycleTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.VanId,
                                                                                 label: Strings.VanTitle,
                                                                                 defaultValue: false));

        objectTypeFilterItem.FilterItems.Add(new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.OtherId,
                                                                                 label: Strings.OtherTitle,
                                                                                 defaultValue: false));

        // Slider values are whole percentages; FiltersMatch divides them by 100, so this default
        // of 50 becomes a minimum confidence of 0.5.
        var objectTypeMinConfidenceFilterItem = new SliderFilterItem
        {
            SearchFilterName = "03. " + Strings.ObjectTypeMinConfidenceTitle, DefaultValue = 50
            , ShowIfDefaultSet = true
        };

        // The single bag checkbox starts unchecked; its selected uids reach SearchMgr as
        // HumanHasBag.
        var humanHasBagFilterItem = new CheckboxFilterItem { SearchFilterName = "04. " + Strings.HumanHasBagTitle };

        humanHasBagFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.IsCarryingBagId,
                                                                                        label: Strings.IsCarryingTitle,
                                                                                        defaultValue: false));

        var humanHasBagMinimumConfidenceFilterItem = new SliderFilterItem
        {
            SearchFilterName = "05. " + Strings.HumanHasBagMinimumConfidenceTitle
          , DefaultValue     = 50
        };

        // Vehicle Color filter items
        var vehicleColorFilterItem = new CustomFilterItem(BasicColorPicker.UiId)
        {
            SearchFilterName = "06. " + Strings.VehicleColorTitle
          , UiDisplayMode    = EditControlDisplayMode.Form
        };

        var vehicleColorMinConfidenceFilterItem = new SliderFilterItem
        {
            SearchFilterName = "07. " + Strings.VehicleColorMinConfidenceTitle, DefaultValue = 50
        };

        // Upper Body Clothing Color filter items
        var upperBodyClothingColorFilterItem = new CustomFilterItem(BasicColorPicker.UiId)
        {
            SearchFilterName = "08. " + Strings.UpperBodyClothingColorTitle
          , UiDisplayMode    = EditControlDisplayMode.Form
        };

        var upperBodyClothingColorMinConfidenceFilterItem = new SliderFilterItem
        {
            SearchFilterName = "09. " + Strings.UpperBodyClothingColorMinConfidenceTitle
          , DefaultValue     = 50
        };

        // Lower Body Clothing Color filter items
        var lowerBodyClothingFilterItem = new CustomFilterItem(BasicColorPicker.UiId)
        {
            SearchFilterName = "10. " + Strings.LowerBodyClothingColorTitle
          , UiDisplayMode    = EditControlDisplayMode.Form
        };

        var lowerBodyClothingColorMinConfidenceFilterItem = new SliderFilterItem
        {
            SearchFilterName = "11. " + Strings.LowerBodyClothingColorMinConfidenceTitle
          , DefaultValue     = 50
        };

        // Direction checkboxes all start unchecked; their selected uids pass to SearchMgr as
        // ObjectDirections.
        var objectDirectionFilterItem = new CheckboxFilterItem { SearchFilterName = "12. " + Strings.ObjectDirectionTitle };

        objectDirectionFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.LeftId,
                                                                                            label: Strings.LeftTitle,
                                                                                            defaultValue: false));

        objectDirectionFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.RightId,
                                                                                            label: Strings.RightTitle,
                                                                                            defaultValue: false));

        objectDirectionFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.UpId
                                                                                          , label: Strings.UpTitle
                                                                                          , defaultValue: false));

        objectDirectionFilterItem.FilterItems.Add(item: new CheckboxFilterItem.CheckboxItem(uid: SearchMgr.DownId
                                                                                          , label: Strings.DownTitle
                                                                                          , defaultValue: false));

        // This slider is capped at 300 with a default of 2; unlike the confidence sliders,
        // FiltersMatch passes its value on without division.
        var timeInSceneFilterItem = new SliderFilterItem
        {
            SearchFilterName = "13. " + Strings.MinimumTimeInSceneTitle, Maximum = 300, DefaultValue = 2
        };

        // Add filter items in order
        if (brokerSettings.System.EnableDebug)
        {
            // The debug item is added only when broker debug is enabled, and its id is not stored,
            // so no filter logic here reads its value.
            SearchCapabilities.FilterItems.Add(debugFilterItem);
        }

        // Items are added in the same order as their numeric name prefixes, 01 through 13, after
        // the optional 00 debug item.
        SearchCapabilities.FilterItems.Add(item: regionFilterItem);
        SearchCapabilities.FilterItems.Add(objectTypeFilterItem);
        SearchCapabilities.FilterItems.Add(objectTypeMinConfidenceFilterItem);
        SearchCapabilities.FilterItems.Add(humanHasBagFilterItem);
        SearchCapabilities.FilterItems.Add(humanHasBagMinimumConfidenceFilterItem);
        SearchCapabilities.FilterItems.Add(vehicleColorFilterItem);
        SearchCapabilities.FilterItems.Add(vehicleColorMinConfidenceFilterItem);
        SearchCapabilities.FilterItems.Add(upperBodyClothingColorFilterItem);
        SearchCapabilities.FilterItems.Add(upperBodyClothingColorMinConfidenceFilterItem);
        SearchCapabilities.FilterItems.Add(lowerBodyClothingFilterItem);
        SearchCapabilities.FilterItems.Add(lowerBodyClothingColorMinConfidenceFilterItem);
        SearchCapabilities.FilterItems.Add(objectDirectionFilterItem);
        SearchCapabilities.FilterItems.Add(timeInSceneFilterItem);

        // Ids are read after the items exist; every lookup in FiltersMatch depends on these values
        // matching the items registered above.
        _regionFilterId                     = regionFilterItem.SearchFilterId;
        _objectTypeId                       = objectTypeFilterItem.SearchFilterId;
        _objectConfidenceId                 = objectTypeMinConfidenceFilterItem.SearchFilterId;
        _humanHasBagId                      = humanHasBagFilterItem.SearchFilterId;
        _humanHasBagConfidenceId            = humanHasBagMinimumConfidenceFilterItem.SearchFilterId;
        _vehicleColorId                     = vehicleColorFilterItem.SearchFilterId;
        _vehicleColorConfidenceId           = vehicleColorMinConfidenceFilterItem.SearchFilterId;
        _upperBodyClothingColorId           = upperBodyClothingColorFilterItem.SearchFilterId;
        _upperBodyClothingColorConfidenceId = upperBodyClothingColorMinConfidenceFilterItem.SearchFilterId;
        _lowerBodyClothingColorId           = lowerBodyClothingFilterItem.SearchFilterId;
        _lowerBodyClothingColorConfidenceId = lowerBodyClothingColorMinConfidenceFilterItem.SearchFilterId;
        _timeInSceneId                      = timeInSceneFilterItem.SearchFilterId;
        _objectDirectionId                  = objectDirectionFilterItem.SearchFilterId;
    }

    /// <summary>
    /// Assigned once in the constructor and filled there with the filter items.
    /// </summary>
    public override SearchCapabilities SearchCapabilities { get; }

    /// <summary>
    /// Picks an icon by MIP version: before 2023 R2 a bitmap from the resources, otherwise the SVG
    /// from the assembly's pack URI, drawn with a stroke brush parsed from a hex color string.
    /// </summary>
    public override MipImage Icon
    {
        get
        {
            if (_mipVersion.IsEqualOrNewerThan(id: MipVersionId._2023R2) == false)
            {
                return new MipImage(svgPackUri: null,
                                    strokeBrush: null,
                                    geometry: null,
                                    bitmapSource: null,
                                    image: Properties.Resources.Icon);
            }

            // BrushConverter parses the hex string into a Brush; the cast and the null-forgiving
            // operator assume the conversion yields a value.
            return new MipImage(svgPackUri: new Uri(uriString: "pack://application:,,,/Milestone.ForensicSearch;component/Resources/Icon.svg"),
                                strokeBrush: (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFromString(text: "#6A99F5")!,
                                geometry: null,
                                bitmapSource: null,
                                image: null);
        }
    }

    /// <summary>
    /// Setup and Teardown only pass through to the base class.
    /// </summary>
    public override Task Setup()
    {
        return base.Setup();
    }

    public override Task Teardown()
    {
        return base.Teardown();
    }

    /// <summary>
    /// Blocks until all metadata streams for the selected items end or cancellation is requested.
    /// Every object from every stream is filtered and reported on one EventLoopScheduler thread, so
    /// FiltersMatch and ReportResults never run concurrently within one call.
    /// </summary>
    public override void Search(Guid sessionId, DateTime from, DateTime to, IEnumerable<Item> items, bool ascendingSortOrder,
                                FilterOptions selectedOptions, CancellationToken cancellationToken)
    {
        // Collects every stream subscription; disposing it, on cancellation or when the method
        // returns, stops all streams still running.
        using var subscriptions = new CompositeDisposable();

        // Object types are read once per search and reused for every object instead of being
        // looked up again in FiltersMatch.
        var objectTypes = GetSelectedObjectTypes(selectedOptions);

        // With no object type checked, nothing is subscribed and the search ends with no results.
        if (objectTypes.Any() == false)
        {
            return;
        }

        // Cancelling the token disposes all subscriptions at once. Disposed streams send no
        // onCompleted, so the wait loop then exits through the cancellation check instead of the
        // counter.
        using var cancelRegistration = cancellationToken.Register(callback: subscriptions.Dispose);
        // A single event-loop thread, shared by all streams of this search, serializes their
        // notifications.
        using var eventLoopScheduler = new EventLoopScheduler();

        // Counts streams that have not yet completed or failed; it is raised per video item and
        // lowered in onCompleted or onError.
        var threadsRunning = 0;

        foreach (var selectedItem in items)
        {
            // Only related items of Kind.Metadata are searched; a video item without any adds
            // nothing to the counter and produces no results.
            var relatedItems = selectedItem.GetRelated()
                                           .Where(predicate: x => x.FQID.Kind == Kind.Metadata)
                                           .ToList();

            // The count is raised before subscribing, so a stream that finishes during Subscribe
            // lowers a value that already counts it. For example, two metadata items raise the
            // counter by 2, and each terminal notification brings it one step toward 0.
            _ = Interlocked.Add(location1: ref threadsRunning, value: relatedItems.Count);

            foreach (var metaDataItem in relatedItems)
            {
                // ObserveOn moves work onto the shared thread before the Where, so both the filter
                // and ReportResults run there.
                var subscriber =
                    _metadataSearcher
                       .GetResults(video: selectedItem, metaDataItem: metaDataItem, sessionId: sessionId, from: from, to: to,
                                   ascendingSortOrder: ascendingSortOrder)
                       .ObserveOn(scheduler: eventLoopScheduler)
                       .Where(predicate: x => FiltersMatch(objectItem: x, selectedOptions: selectedOptions,
                                                        objectTypes: objectTypes))
                       .Subscribe(onNext: ReportResults,
                                  onError: e =>
                                  {
                                      // A failing stream is logged with its metadata item id and
                                      // counted as finished, so one failure does not keep Search
                                      // waiting.
                                      _logger.LogError(string.Format("Metadata result stream failed for item {0}: {1}",
                                                                     metaDataItem.FQID.ObjectId,
                                                                     e));

                                      _ = Interlocked.Decrement(location: ref threadsRunning);
                                  },
                                  onCompleted: () => _ = Interlocked.Decrement(location: ref threadsRunning));
                
                subscriptions.Add(subscriber);
            }
        }

        // Polls every 60 ms because the subscriptions deliver results asynchronously; returning
        // earlier would dispose them and cut the search short.
        while (threadsRunning > 0 && cancellationToken.IsCancellationRequested == false)
        {
            Thread.Sleep(timeout: TimeSpan.FromMilliseconds(value: 60));
        }
    }

    /// <summary>
    /// Reads each filter value from selectedOptions by its stored id, converts it into the form
    /// SearchMgr expects, and lets SearchMgr.ResultIsValid decide whether this object passes. It is
    /// called once for every object from every stream.
    /// </summary>
    private bool FiltersMatch(MetadataObjectItem objectItem, FilterOptions selectedOptions, IReadOnlyCollection<Guid> objectTypes)
    {
        // Without any object type, no object passes.
        if (objectTypes.Count is 0)
        {
            return false;
        }


        // List.Find returns a default pair when no entry has the key, so a missing filter gives
        // null here and 0 for the double filters below.
        var regionSelection =
            selectedOptions.RegionFiltersApplied.Find(match: x => x.Key == _regionFilterId).Value;

        var timeInScene =
            selectedOptions.DoubleFiltersApplied.Find(match: x => x.Key == _timeInSceneId).Value;

        // Percent to fraction: a slider at 75 gives 0.75, and a missing entry gives 0.
        var objectConfidence =
            (selectedOptions.DoubleFiltersApplied
                            .Find(match: x => x.Key == _objectConfidenceId).Value) / 100;

        var humanHasBagConfidence =
            (selectedOptions.DoubleFiltersApplied
                            .Find(match: x => x.Key == _humanHasBagConfidenceId).Value) / 100;

        var vehicleColor =
            selectedOptions.CustomFiltersApplied.Find(match: x => x.Key == _vehicleColorId).Value;

        var vehicleColorConfidence =
            (selectedOptions.DoubleFiltersApplied
                            .Find(match: x => x.Key == _vehicleColorConfidenceId).Value) / 100;

        var upperBodyClothingColor =
            selectedOptions.CustomFiltersApplied.Find(match: x => x.Key == _upperBodyClothingColorId).Value;

        var upperBodyClothingColorConfidence =
            (selectedOptions.DoubleFiltersApplied
                            .Find(match: x => x.Key == _upperBodyClothingColorConfidenceId).Value) /
            100;

        var lowerBodyClothingColor =
            selectedOptions.CustomFiltersApplied.Find(match: x => x.Key == _lowerBodyClothingColorId).Value;

        var lowerBodyClothingColorConfidence =
            (selectedOptions.DoubleFiltersApplied
                            .Find(match: x => x.Key == _lowerBodyClothingColorConfidenceId).Value) /
            100;

        // OrEmpty turns a missing checkbox list into an empty sequence rather than null.
        var objectDirections =
            selectedOptions.CheckboxFiltersApplied.Find(match: x => x.Key == _objectDirectionId).Value.OrEmpty();

        var humanHasBag =
            selectedOptions.CheckboxFiltersApplied.Find(match: x => x.Key == _humanHasBagId).Value.OrEmpty();

        RegionSelection? regionFilter = null;

        // The region filter applies only when at least one region selection exists; it is then
        // narrowed to the selection for the camera related to this object's metadata item.
        if (regionSelection?.Selections.IsValid() is true && regionSelection.Selections.Any())
        {
            var cameraItem = objectItem.ObjectStart.Item.GetRelated()
                                       .Find(match: x => x.FQID.Kind == Kind.Camera);

            // If no camera is related, or no selection names that camera, regionFilter stays null.
            if (cameraItem.IsValid())
            {
                regionFilter = regionSelection.Selections
                                              .FirstOrDefault(predicate: x => x.Item.FQID.Equals(cameraItem.FQID));
            }
        }

        // Each color filter holds JSON from the BasicColorPicker control. It is parsed into picker
        // models and projected to their Color values; a value that fails IsValid leaves an empty
        // sequence.
        IEnumerable<System.Windows.Media.Color> vehicleColors = Array.Empty<System.Windows.Media.Color>();

        if (vehicleColor.IsValid())
        {
            // Select is deferred, so the projection runs each time the colors are enumerated.
            vehicleColors = _utilities.FromJson<IEnumerable<BasicColorPickerModel>>(vehicleColor).OrEmpty()
                                      .Select(selector: x => x.Color);
        }

        IEnumerable<System.Windows.Media.Color> upperBodyClothingColors = Array.Empty<System.Windows.Media.Color>();

        if (upperBodyClothingColor.IsValid())
        {
            upperBodyClothingColors =
                _utilities.FromJson<IEnumerable<BasicColorPickerModel>>(upperBodyClothingColor).OrEmpty()
                          .Select(selector: x => x.Color);
        }

        IEnumerable<System.Windows.Media.Color> lowerBodyClothingColors = Array.Empty<System.Windows.Media.Color>();

        if (lowerBodyClothingColor.IsValid())
        {
            lowerBodyClothingColors =
                _utilities.FromJson<IEnumerable<BasicColorPickerModel>>(lowerBodyClothingColor).OrEmpty()
                          .Select(selector: x => x.Color);
        }

        // All criteria go into a new SearchMgr for each object, and its ResultIsValid result is
        // the filter decision.
        return new SearchMgr
        {
            RegionFilter                      = regionFilter,
            ObjectTypes                       = objectTypes,
            ObjectConfidence                  = objectConfidence,
            HumanHasBag                       = humanHasBag,
            HumanHasBagConfidence             = humanHasBagConfidence,
            VehicleColors                     = vehicleColors,
            VehicleColorConfidence            = vehicleColorConfidence,
            UpperBodyClothingColors           = upperBodyClothingColors,
            UpperBodyClothingColorConfidence  = upperBodyClothingColorConfidence,
            LowerBodyClothingColors           = lowerBodyClothingColors,
            LowerBodyClothingColorConfidence  = lowerBodyClothingColorConfidence,
            ObjectDirections                  = objectDirections,
            TimeInScene                       = timeInScene
        }.ResultIsValid(objectItem: objectItem);
    }

    /// <summary>
    /// Returns the uids of the checked object type boxes, or an empty array when that filter has no
    /// entry.
    /// </summary>
    private Guid[] GetSelectedObjectTypes(FilterOptions selectedOptions)
    {
        return selectedOptions.CheckboxFiltersApplied.Find(match: x => x.Key == _objectTypeId).Value.OrEmpty()
                              .ToArray();
    }

    /// <summary>
    /// Turns a matching object into a ForensicResultDataItem and fires it. Objects with no related
    /// camera are dropped silently, and objects with an invalid calculated stream are dropped with
    /// a warning.
    /// </summary>
    private void ReportResults(MetadataObjectItem objectItem)
    {
        // The result id is generated from the plugin id, the object id, the metadata item's object
        // id and the start and end ticks. Numbers use the invariant culture, so the text does not
        // vary with locale.
        var sessionId = Utilities.GenerateGuid(Id.ToString(),
                                                objectItem.ObjectId.ToString(provider: CultureInfo.InvariantCulture),
                                                objectItem.ObjectStart.Item.FQID.ObjectId.ToString(),
                                                objectItem.StartTime.Ticks.ToString(provider: CultureInfo.InvariantCulture),
                                                objectItem.EndTime.Ticks.ToString(provider: CultureInfo.InvariantCulture));

        // Related items are fetched once and used both to find the camera and as the result's
        // RelatedItems.
        var relatedItems = objectItem.ObjectStart.Item.GetRelated();

        var cameraItem =
            relatedItems.Find(match: x => x.FQID.Kind == Kind.Camera);

        if (cameraItem.IsValid() == false)
        {
            return;
        }

        // Calculate summarizes the object's stream; its Mask and ObjectTypes supply the trigger
        // time and the title below.
        var calculatedResult = objectItem.ObjectStream.Calculate();

        if (calculatedResult.IsValid() == false)
        {
            _logger.LogWarning(string.Format("Calculated object is not valid for objectId: {0} / StartTime: {1} / EndTime: {2}",
                                             objectItem.ObjectId,
                                             objectItem.StartTime,
                                             objectItem.EndTime));

            return;
        }

        // The trigger time defaults to the object's start; if a mask entry is flagged as the first
        // filter match, its CrossedAt time in UTC is used instead.
        var triggerTime = objectItem.StartTime;

        var bookmarkMask = calculatedResult.Mask
                                           .FirstOrDefault(predicate: x => x.IsFirstFilterMatch);

        if (bookmarkMask.IsValid())
        {
            triggerTime = bookmarkMask.CrossedAt.UtcDateTime;
        }

        // Item is set to the camera while MetadataItem keeps the metadata source. The title joins
        // the calculated object types with ", ", so two types A and B give "A, B".
        var resultItem = new ForensicResultDataItem(id: sessionId, objectItem: objectItem)
        {
            SessionId     = objectItem.ObjectStart.SessionId,
            ObjectId      = objectItem.ObjectId,
            MetadataItem  = objectItem.ObjectStart.Item,
            Item          = cameraItem,
            Title = string.Join(separator: ", ",
                values: calculatedResult.ObjectTypes.Select(selector: x => x.Item)),
            BeginTime     = objectItem.StartTime,
            TriggerTime   = triggerTime,
            EndTime       = objectItem.EndTime,
            RelatedItems  = relatedItems
        };

        // Runs on the scheduler thread of Search, once per matching object.
        base.FireSearchResults(item: resultItem);
    }
}
