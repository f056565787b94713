/*
 * Gives the broker access to a Milestone system through the MIP SDK: camera discovery, live
 * metadata, item health and plugin option storage. Setup needs a logged-in master site; it
 * registers message filters on that site's messenger and asks for a state snapshot whenever the
 * connection changes. MessageHandler keeps _itemCache filled from event indications and snapshot
 * responses, and ItemIsResponding reads that cache. The camera queries walk the configuration
 * tree, filter on hardware flags, and the Online variants then probe each responding camera over
 * ONVIF. Every public method returns an empty or default result while not set up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Utilities;
using Broker.DaemonLib.Services.LogPipe;

using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.Live;
using VideoOS.Platform.Messaging;

namespace Broker.Milestone.Services.Mip;

internal class MipService : IMipService, IHasLifecycle
{
  private readonly ILogPipeService<MipService> _logger;
  private readonly IInjectionProvider _provider;
  /// <summary>
  /// Tokens returned by RegisterCommunicationFilter; Teardown needs them to unregister each filter.
  /// </summary>
  private readonly List<object> _subscriptions;
  private readonly IUtilitiesService _utilities;
  /// <summary>
  /// Latest known state per object id. MessageHandler writes it and ItemIsResponding reads it.
  /// Nothing here clears it, so entries survive Teardown and a later Setup.
  /// </summary>
  private readonly Dictionary<Guid, Types.Primitives.MipItemState> _itemCache;
  /// <summary>
  /// Null until Setup gets a messenger, and set back to null by Teardown; IsSetup is derived from
  /// it.
  /// </summary>
  private MessageCommunication? _messenger;

  // Mark: Construction

  /// <summary>Constructor</summary>
  /// <param name="logger">The instance of <see cref="ILogPipeService{MipService}" /></param>
  /// <param name="utils">An instance of <see cref="IUtilitiesService" />.</param>
  public MipService(ILogPipeService<MipService> logger, IUtilitiesService utils, IInjectionProvider provider)
  {
    _itemCache = new Dictionary<Guid, Types.Primitives.MipItemState>();
    _logger = logger;
    _provider = provider;
    _subscriptions = [];
    _utilities = utils;
  }

  // Mark: Lifecycle

  /// <summary>Whether the MIP service is set up.</summary>
  [MemberNotNullWhen(returnValue: true, nameof(_messenger))]
  public bool IsSetup => _messenger.IsValid();

  /// <inheritdoc />
  public Task Setup()
  {
    // Keeps Setup idempotent, so a second call does not register the filters twice.
    if (IsSetup)
    {
      _logger.LogDebug("Attempted to Init twice");
      return Task.CompletedTask;
    }

    // Without a valid master site there is no ServerId to get a messenger for. IsSetup stays
    // false, so Setup can be called again after login.
    if (!EnvironmentManager.Instance.MasterSite.IsValid())
    {
      _logger.LogWarning("Attempted to Init before logging in");
      return Task.CompletedTask;
    }

    _messenger = MessageCommunicationManager.Get(EnvironmentManager.Instance.MasterSite.ServerId);

    // All three filters route to MessageHandler, which tells the messages apart by their payload
    // type.
    object onNewEvent = _messenger.RegisterCommunicationFilter(MessageHandler,
      new CommunicationIdFilter("Server.NewEventIndication"));
    object onSysConfig = _messenger.RegisterCommunicationFilter(MessageHandler,
      new CommunicationIdFilter(MessageId.System.SystemConfigurationChangedIndication));
    object onCurrentState = _messenger.RegisterCommunicationFilter(MessageHandler,
      new CommunicationIdFilter("MessageCommunication.ProvideCurrentStateResponse"));

    _subscriptions.AddRange(
    [
      onNewEvent,
      onSysConfig,
      onCurrentState
    ]);

    // The handler is attached before IsConnected is checked, so a connection completing in between
    // still raises it. When already connected no change event will fire, so the handler is called
    // directly to request the initial state snapshot.
    _messenger.ConnectionStateChangedEvent += OnConnectionStateChangedEvent;
    if (_messenger.IsConnected)
      OnConnectionStateChangedEvent(_messenger, EventArgs.Empty);

    return Task.CompletedTask;
  }

  /// <inheritdoc />
  public Task Teardown()
  {
    if (IsSetup)
    {
      // Reverses Setup: detaches the connection handler, then unregisters every filter token.
      _messenger.ConnectionStateChangedEvent -= OnConnectionStateChangedEvent;
      foreach(object sub in _subscriptions)
      {
        _messenger.UnRegisterCommunicationFilter(sub);
      }
      _subscriptions.Clear();
      // Clearing the messenger makes IsSetup false, so every other method takes its uninitialized
      // path.
      _messenger = null;
    }

    return Task.CompletedTask;
  }

  // Mark: Methods

  /// <inheritdoc />
  public IObservable<string> GetMetadataLiveSource(Types.MipCamera camera)
  {
    // Check initialization status
    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetMetadataLiveSource, uninitialized");
      // Errors are returned as failing observables rather than thrown, so callers see them when
      // they subscribe.
      return Observable.Throw<string>(new InvalidOperationException("MipService is not setup"));
    }

    // Check camera validity
    if (!camera.IsValid())
    {
      _logger.LogWarning("Invalid camera provided to GetMetadataLiveSource");
      return Observable.Throw<string>(new ArgumentNullException(nameof(camera)));
    }

    // Find the camera item
    var cameraItem = Configuration.Instance.GetItem(camera.ServerId, camera.ObjectId, Kind.Camera);
    if (!cameraItem.IsValid())
    {
      _logger.LogWarning($"Camera item not found for camera {((VideoOS.Platform.ConfigurationItems.IConfigurationChildItem)camera.CameraConfigItem).Name}");
      return Observable.Throw<string>(new InvalidOperationException("Camera item not found"));
    }

    // Find all metadata items related to this camera
    var metadataItems = cameraItem.GetRelated()
      .Where(x => x.FQID.Kind == Kind.Metadata)
      .ToList();

    // Check if any metadata items were found
    if (!metadataItems.IsValid() || !metadataItems.Any())
    {
      _logger.LogWarning($"No metadata items found for camera {((VideoOS.Platform.ConfigurationItems.IConfigurationChildItem)camera.CameraConfigItem).Name}");
      return Observable.Throw<string>(new InvalidOperationException("No metadata items found for camera"));
    }

    // Create an observable that publishes metadata from all metadata items
    return Observable.Create<string>(observer =>
    {
      var disposables = new CompositeDisposable();

      try
      {
        foreach (var item in metadataItems)
        {
          // Declared outside the try so the catch can close a source that failed partway through
          // Init.
          MetadataLiveSource? metadataLiveSource = null;
          try
          {
            // LiveModeStart is set before Init is called.
            metadataLiveSource = new MetadataLiveSource(item)
            {
              LiveModeStart = true
            };
            metadataLiveSource.Init();

            // Handler for content updates from this source
            void ContentHandler(MetadataLiveSource source, MetadataLiveContent content)
            {
              string? metaString = content?.Content?.GetMetadataString();
              if (metaString is not null && metaString.IsValid())
              {
                observer.OnNext(metaString);
              }
            }

            metadataLiveSource.LiveContentEvent += ContentHandler;
            // Cleanup detaches the handler before Close, so no content is pushed after disposal
            // begins.
            disposables.Add(Disposable.Create(() =>
            {
              metadataLiveSource.LiveContentEvent -= ContentHandler;
              metadataLiveSource.Close();
            }));
          }
          catch (Exception exInit)
          {
            // A failing item is logged and skipped so the others still stream. If every item
            // fails, the observable emits nothing and never completes.
            _logger.LogWarning(exInit, $"Failed to initialize MetadataLiveSource for item {item?.Name}");
            metadataLiveSource?.Close();
          }
        }
      }
      catch (Exception ex)
      {
        observer.OnError(ex);
        return Disposable.Empty;
      }

      return disposables;
    });
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetHaloCameras()
  {
    // An empty list stands for not set up, failure and no matches alike.
    var cameras = new List<Types.MipCamera>();
    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetHaloCameras, uninitialized");
      return cameras;
    }

    try
    {
      // Task.Run moves the synchronous configuration query off the caller's thread.
      var items = await Task.Run(() => Configuration.Instance.GetItemsByKind(Kind.Camera, ItemHierarchy.SystemDefined));
      var allCameras = FindAllByKind(Kind.Camera, items);
      // A camera must have a Halo or an ONVIF driver, be IsHalo and not be IsGalrarel. Example: an
      // ONVIF camera that is both IsHalo and IsGalrarel is excluded.
      var cams = allCameras
        .Select(x => new Types.MipCamera(x))
        .Where(x => x.Hardware.HasHaloDriver || x.Hardware.HasOnvifDriver)
        .Where(x => x.Hardware.IsHalo && !x.Hardware.IsGalrarel);
      // The query is lazy, so MipCamera construction and filtering run inside AddRange, within the
      // try, and any exception they throw is logged.
      cameras.AddRange(cams);
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Threw while GetHaloCameras");
    }

    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetOnvifCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetOnvifCameras, uninitialized");
      return cameras;
    }

    try
    {
      var items = await Task.Run(() => Configuration.Instance.GetItemsByKind(Kind.Camera, ItemHierarchy.SystemDefined));
      var allCameras = FindAllByKind(Kind.Camera, items);
      // Unlike GetHaloCameras, only the ONVIF driver flag is checked here.
      var cams = allCameras
        .Select(x => new Types.MipCamera(x))
        .Where(x => x.Hardware.HasOnvifDriver);
      cameras.AddRange(cams);
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Threw while GetAllCameras");
    }

    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetPelravelCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetPelravelCameras, uninitialized");
      return cameras;
    }

    // This builds on GetOnvifCameras, so only ONVIF-driver cameras are considered, and each call
    // walks the full configuration again.
    var onvifCams = await GetOnvifCameras();
    cameras.AddRange(onvifCams.Where(x => x.Hardware.IsPelravel));

    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetDranetiaCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetDranetiaCameras, uninitialized");
      return cameras;
    }

    var onvifCams = await GetOnvifCameras();
    cameras.AddRange(onvifCams.Where(x => x.Hardware.IsDranetia));

    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetGalrarelCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetGalrarelCameras, uninitialized");
      return cameras;
    }

    var onvifCams = await GetOnvifCameras();
    cameras.AddRange(onvifCams.Where(x => x.Hardware.IsGalrarel));
    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetOnlinePelravelAdvAnalyticsCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetOnlinePelravelAdvAnalyticsCameras, uninitialized");
      return cameras;
    }

    var pelravelCams = await GetPelravelCameras();
    // Responding is judged only from _itemCache. A camera whose state has not yet arrived in a
    // snapshot or event counts as offline and is never probed.
    var onlinePelravelCameras = pelravelCams
      .Where(x => ItemIsResponding(x.ObjectId)).ToList();

    // Runs the async probe per index. Indexes are used instead of items, so the list is read with
    // ElementAt.
    await TskExtensions.ForEach(0, onlinePelravelCameras.Count(), 10, async i =>
    {
      try
      {
        var camera = onlinePelravelCameras.ElementAt(i);
        var hardware = camera.Hardware;
        // Cameras whose hardware is not valid are dropped without probing.
        if(!hardware.IsValid)
        {
          return;
        }

        // Resolved inside each callback, and each resolved service is then pointed at one camera
        // by SetEndpointInfo.
        var onvif = _provider.Resolve<Common.Services.Onvif.IOnvifService>("DirectOnvifService");
        var ptzOpts = new Common.Services.Onvif.Types.OnvifEndpointInfo
        {
          Host = hardware.EndpointAddress.Host,
          Port = (ushort)hardware.EndpointAddress.Port,
          Username = hardware.EndpointUsername,
          Password = hardware.EndpointPassword,
          DeviceId = camera.ObjectId.ToString()
        };

        // The capability query runs only if the endpoint was accepted; false at either step leaves
        // the camera out.
        var state = await onvif.SetEndpointInfo(ptzOpts);
        if (state)
        {
          state = await onvif.HasAnalyticConfigSupport();
        }

        if (state)
        {
          // The lock serializes adds to the shared result list from the per-camera callbacks.
          lock (cameras)
          {
            cameras.Add(camera);
          }
        }
      }
      catch (Exception ex)
      {
        // A failure on one camera is logged and drops only that camera.
        _logger.LogError(ex, "Threw while GetPelravelAdvAnalyticsCameras.ForEach");
      }
    });

    return cameras;
  }

  /// <inheritdoc />
  public async Task<IReadOnlyList<Types.MipCamera>> GetOnlineGalrarelAnnexCameras()
  {
    var cameras = new List<Types.MipCamera>();

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetOnlineGalrarelAnnexCameras, uninitialized");
      return cameras;
    }

    // Same pipeline as the Pelravel variant, but it starts from Galrarel cameras and checks annex
    // support instead of analytics configuration.
    var galrarelCams = await GetGalrarelCameras();
    var onlineAvoCameras = galrarelCams
      .Where(x => ItemIsResponding(x.ObjectId)).ToList();

    await TskExtensions.ForEach(0, onlineAvoCameras.Count(), 10, async i =>
      {
        try
        {
          var camera = onlineAvoCameras.ElementAt(i);
          var hardware = camera.Hardware;
          if(!hardware.IsValid)
          {
            return;
          }

          var onvif = _provider.Resolve<Common.Services.Onvif.IOnvifService>("DirectOnvifService");
          var ptzOpts = new Common.Services.Onvif.Types.OnvifEndpointInfo
          {
            Host = hardware.EndpointAddress.Host,
            Port = (ushort)hardware.EndpointAddress.Port,
            Username = hardware.EndpointUsername,
            Password = hardware.EndpointPassword,
            DeviceId = camera.ObjectId.ToString()
          };

          var state = await onvif.SetEndpointInfo(ptzOpts);
          if (state)
          {
            state = await onvif.HasAnnexSupport();
          }

          if (state)
          {
            lock (cameras)
            {
              cameras.Add(camera);
            }
          }
        }
        catch (Exception ex)
        {
          _logger.LogError(ex, "Threw while GetAnnexCameras.ForEach");
        }
      });

    return cameras;
  }

  /// <inheritdoc />
  public bool ItemIsResponding(Guid objectId)
  {
    // False covers three cases: not set up, an unknown id and any cached state other than
    // Responding.
    bool online = false;

    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to ItemIsResponding, uninitialized");
      return online;
    }

    if(_itemCache.TryGetValue(objectId,
      out var itemState))
    {
      online = itemState == Types.Primitives.MipItemState.Responding;
    }

    return online;
  }

  /// <inheritdoc />
  public Task<bool> TrySetConfiguration<T>(Guid id, bool isPrivate, T data)
  {
    bool set = false;
    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to TrySetConfiguration, uninitialized");
      return Task.FromResult(set);
    }

    try
    {
      // The data is serialized to an XML string by the utilities service. An invalid result
      // returns false without saving anything.
      var raw = _utilities.ToXml(data);
      if (raw.IsValid())
      {
        // The string is parsed and converted with ToXmlDocument before it is saved. All the work
        // is synchronous; the Task only wraps the result.
        var node = XDocument.Parse(raw).ToXmlDocument();
        Configuration.Instance.SaveOptionsConfiguration(id, isPrivate, node);
        set = true;
      }
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Threw while TrySetConfiguration");
    }

    return Task.FromResult(set);
  }

  /// <inheritdoc />
  public Task<T> GetConfiguration<T>(Guid id, bool isPrivate)
  {
    // default(T) is returned when not set up, when nothing is stored and on failure; for reference
    // types that is null, even though the signature promises T.
    T? res = default;
    if (!IsSetup)
    {
      _logger.LogDebug("Attempted to GetConfiguration, uninitialized");
      return Task.FromResult(res);
    }

    try
    {
      var xmlData = Configuration.Instance.GetOptionsConfiguration(id, isPrivate);
      if (xmlData.IsValid())
      {
        // The stored XML node is turned back into a string, then FromXml<T> deserializes it,
        // mirroring the ToXml step in TrySetConfiguration.
        var raw = _utilities.ToXml(xmlData);
        if(raw.IsValid())
        {
          res = _utilities.FromXml<T>(raw);
        }
      }
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Threw while GetConfiguration");
    }

    return Task.FromResult(res);
  }

  // Mark: Private

  private IEnumerable<Item> FindAllByKind(Guid kind, List<Item>? searchItems)
  {
    foreach (var item in searchItems.OrEmpty())
    {
      if (item.FQID.Kind == kind
        && item.FQID.FolderType == FolderType.No)
      {
        yield return item;
      }
      else
      {
        List<Item>? items = item.GetChildren();
        foreach (var i in FindAllByKind(kind, items))
        {
          yield return i;
        }
      }
    }
  }

  /// <summary>
  /// Handles two payload shapes. A BaseEvent from a new-event indication updates its source's
  /// state, unless the mapped state is Unknown, so unrelated events do not overwrite it. An
  /// ItemState sequence from a snapshot response writes every entry. Returning null sends no reply.
  /// </summary>
  private object? MessageHandler(Message message, FQID? destination, FQID? sender)
  {
    if (message.Data is BaseEvent ev)
    {
      var state = Types.Primitives.ToItemState(ev.EventHeader.Message);
      if (state != Types.Primitives.MipItemState.Unknown)
      {
        _itemCache[ev.EventHeader.Source.FQID.ObjectId] = state;
      }
    }
    else if (message.Data is IEnumerable<ItemState> items)
    {
      foreach (var item in items)
      {
        // Snapshot entries overwrite even when they map to Unknown, after which ItemIsResponding
        // reports false for that item.
        _itemCache[item.FQID.ObjectId] = Types.Primitives.ToItemState(item.State);
      }
    }
    return null;
  }

  /// <summary>
  /// Called from Setup and on every connection state change. It requests a full state snapshot; the
  /// response arrives through the ProvideCurrentStateResponse filter and refreshes _itemCache. A
  /// failed transmit, for example while disconnected, is logged.
  /// </summary>
  private void OnConnectionStateChangedEvent(object? sender, EventArgs args)
  {
    if (IsSetup)
    {
      try
      {
        // Sent with no destination, sender or related FQID.
        _messenger.TransmitMessage(new Message("MessageCommunication.ProvideCurrentStateRequest"), null, null, null);
      }
      catch (Exception e)
      {
        _logger.LogError(e, "Threw while OnConnectionStateChangedEvent");
      }
    }
    else
    {
      _logger.LogDebug("Messenger is not connected");
    }
  }
}
