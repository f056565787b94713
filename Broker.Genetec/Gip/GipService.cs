/*
 * Wraps the Genetec SDK engine for the broker; most members first check IsLoggedIn and report
 * failure through an Outcome, a response, false, null or an empty list rather than by throwing.
 * GetUnitAuth caches temporary video unit credentials per unit in a static memory cache, and
 * SendProxyRequest sends typed proxy requests to a forensic search plugin entity that it looks up
 * once and then remembers. GetCameras and IsDranetiaCamera filter cameras by their video unit's
 * manufacturer. GetData, SetData and RemoveCustomEntityAndType store per-client JSON in a custom
 * entity named after the client id, using GetCustomEntity as the common lookup, and a static lock
 * serializes reads, writes and type upgrades. GetLiveMetadata shares one observable of incoming
 * metadata requests among all of its subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Helpers;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Common.Types.Genetec;
using Broker.Genetec.Services.Gip.Types;
using Broker.DaemonLib.Services.LogPipe;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Entities.CustomFields;
using Genetec.Sdk.Entities.Video;
using Genetec.Sdk.Plugin.Extensions;
using Genetec.Sdk.Queries;
using Genetec.Sdk.Workflows;
using Genetec.Sdk.Workspace;
using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Broker.Genetec.Services.Gip
{
	internal class GipService : IGipService
	{
#region Private Members

		/// <summary>
		/// Compared with InsensitiveEquals against VideoUnit.Manufacturer in IsDranetiaCamera, and
		/// passed into the default CameraQueryOptions in GetCameras.
		/// </summary>
		private const string Dranetia = @"Dranetia";

		/// <summary>
		/// Holds the one shared metadata stream while at least one subscriber is attached; it is
		/// reset to null when the last subscriber leaves, so the next call builds it again.
		/// </summary>
		private static IObservable<LiveMetadataInfo>				s_liveMetadata 				= null;
		/// <summary>
		/// Guards both the lazy creation of s_liveMetadata and the reset to null that runs on
		/// disposal.
		/// </summary>
		private static readonly object 								s_liveMetadataLock			= new ();

		/// <summary>
		/// Static, so GetData, SetData and UpdateCustomTypeIfRequired are serialized across every
		/// GipService instance, not just within one.
		/// </summary>
		private static readonly AsyncLock 							s_dataLock 					= new ( 1, 1 );

		/// <summary>
		/// Keyed by video unit Guid and shared by all instances; each entry's lifetime is set
		/// inside the GetUnitAuth factory.
		/// </summary>
		private static readonly IMemoryCache s_cameraCache = new MemoryCache ( new MemoryCacheOptions () );

		/// <summary>
		/// Identifies the custom entity type that SetData creates and UpdateCustomTypeIfRequired
		/// upgrades; its string form is also used as the descriptor name.
		/// </summary>
		private static Guid CustomEntityType { get; } = Guid.Parse ( @"AC1933C1-058D-427F-97E4-FDA9768F5139" );
		private static Version CustomEntityVersion { get; } = Version.Parse ( @"1.1.0.1" );

		private readonly IEngine				_engine;
		private readonly ILogPipeService<GipService>	_logger;
		private readonly IUtilitiesService				_utilities;

		/// <summary>
		/// Starts as Guid.Empty and is filled by the first successful plugin lookup in
		/// SendProxyRequest, so later calls skip the configuration query.
		/// </summary>
		private Guid			_forensicSearchPluginId;


#endregion


#region Constructors

		public GipService (
			ILogPipeService<GipService>		logger,
			IEngine							engine,
			IUtilitiesService				utilities )
		{
			_engine				= engine;
			_logger				= logger;
			_utilities			= utilities;
		}


#endregion


#region Interface Implementation

		/// <summary>
		/// Each method's gate reads this live from the login manager, so a disconnect between calls
		/// is seen on the next call.
		/// </summary>
		public bool IsLoggedIn => _engine.LoginManager.IsConnected;

		public async Task<Outcome<SdkUnitAuth>> GetUnitAuth ( Guid videoUnitId )
		{
			Outcome<SdkUnitAuth> outcome = new ();
			if ( !IsLoggedIn )
			{
				outcome.Error = @"Unable to GetUnitAuth, not logged in";
				_logger.LogWarning ( outcome.Error );
				return outcome;
			}

			try
			{
				// The factory runs only when the unit has no live entry. It writes its failure
				// message into the captured outcome, which is why the check after the cache call
				// may find that message already set.
				var result = await s_cameraCache.GetOrCreateEx ( videoUnitId, async x =>
				{
					// This 15-second lifetime is the default. It stays in place when the unit is
					// invalid or reports a non-success result, so those cases are retried soon.
					x.AbsoluteExpiration	= DateTimeOffset.Now.AddSeconds ( 15 );
					x.Priority				= CacheItemPriority.NeverRemove;

					if ( _engine.GetEntity ( videoUnitId ) is not VideoUnit videoUnit || !videoUnit.IsValid () )
					{
						outcome.Error = @"Invalid videoUnitId";
						return null;
					}

					// The engine is cast to the concrete Engine type to reach
					// GetTemporaryUnitCredentialsAsync, and the call passes through EatExceptions
					// and a 15-second Timeout.
					var result = await ( ( Engine ) _engine ).GetTemporaryUnitCredentialsAsync ( videoUnitId ).EatExceptions ().Timeout ( TimeSpan.FromSeconds ( 15 ) );
					if ( result.IsValid () )
					{
						if ( result.VideoUnitResult == VideoUnitResultType.Success )
						{
							_logger.LogInfo ( "Suuccessfully created temporary video unit credentials" );
							// The entry expires 30 seconds before the credentials do, so a cached
							// login is not handed out just as it lapses; credentials expiring at
							// 10:00:00 leave the cache at 09:59:30.
							x.AbsoluteExpiration	= result.ExpiryTime.AddSeconds ( -30 );
							// Wrapping the password in a NetworkCredential and reading it back
							// yields it as a plain string. The port is SecureCommandPort when
							// SecureConnection is set and CommandPort otherwise, narrowed to
							// ushort.
							var endpoint			= new CameraEndpointInfo ( videoUnit.IPAddress,
														result.Username, 
														new System.Net.NetworkCredential ( string.Empty, result.Password ).Password,
														videoUnit.SecureConnection, 
														videoUnit.SecureConnection ? ( ushort ) videoUnit.SecureCommandPort : ( ushort ) videoUnit.CommandPort );

							return new SdkUnitAuth ( videoUnitId, endpoint, result );
						}

						outcome.Error = $"Unable to create temporary unit credentials on the video unit: {result.VideoUnitResult}";
					}
					else
					{
						// When no valid result comes back at all, the failure is held for 15
						// minutes instead of 15 seconds.
						x.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes ( 15 );
						outcome.Error = $"Unable to create temporary unit credentials on the video unit.";
					}

					return null;
				} );

				if ( !result.IsValid () )
				{
					// The ??= keeps any specific message from the factory and adds a generic one
					// only when the factory left none, for example when it did not run for this
					// call.
					outcome.Error ??= @"Failed to retrieve valid SdkUnitAuth";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				outcome.Result = result;
				return outcome;
			}
			catch ( Exception e )
			{
				outcome.Error = @"Threw while GetUnitAuth: " + e.Message;
				_logger.LogError ( e, outcome.Error );
				return outcome;
			}
		}

		public async Task<ProxyResponse> SendProxyRequest ( ProxyRequest request, Guid targetId = default )
		{
			ProxyResponse response = new ();
			if ( !IsLoggedIn )
			{
				response.Error = @"Unable to SendProxyRequest, not logged in";
				_logger.LogWarning ( response.Error );
				return response;
			}

			try
			{
				// The target is chosen in order: an explicit targetId, then the remembered plugin
				// id, then a configuration query by exact name.
				if ( !targetId.IsValid () )
				{
					if ( _forensicSearchPluginId.IsValid () )
					{
						targetId = _forensicSearchPluginId;
					}
					else
					{
						if ( _engine.ReportManager.CreateReportQuery ( ReportType.Configuration ) is not EntityConfigurationQuery query )
						{
							response.Error = $"Failed to CreateReportQuery while attempting to SendProxyRequest";
							_logger.LogError ( response.Error );
							return response;
						}

						// The query asks for at most one ForensicSearchServerPlugin entity named
						// exactly "Dranetia Forensic Search"; the empty byte array adds the type
						// filter with no extra data.
						query.EntityTypeFilter.Add ( EntityType.ForensicSearchServerPlugin, new byte[] {} );
						query.PageSize 						= 1;
						query.MaximumResultCount 			= 1;
						query.Name							= @"Dranetia Forensic Search";
						query.NameSearchMode				= StringSearchMode.Exact;

						var rows = query.Query ()?.Data?.Rows;
						if ( !rows.IsValid () )
						{
							response.Error = $"Failed to retrieve any results while attempting to SendProxyRequest";
							_logger.LogError ( response.Error );
							return response;
						}

						// Exactly one row is required; with PageSize and MaximumResultCount both
						// set to 1, a zero count is the usual failure here.
						if ( rows.Count != 1 )
						{
							response.Error = $"Failed to find ForensicSearchServerPluginName while attempting to SendProxyRequest";
							_logger.LogError ( response.Error );
							return response;
						}

						var row = rows[0];
						// The first column of a configuration query row holds the entity Guid; a
						// non-Guid value throws and lands in the catch below.
						targetId = ( Guid ) row[0];

						if ( !targetId.IsValid () )
						{
							response.Error = $"Failed to cast the query result to a guid (targetId) while attempting to SendProxyRequest";
							_logger.LogError ( response.Error );
							return response;
						}

						// Only a Guid that passes the check is remembered, so a failed lookup is
						// tried again on the next call.
						_forensicSearchPluginId = targetId;
					}
				}

				// Each supported request type is sent with its matching response type. A null or
				// unknown request reaches the throwing arm, and the catch records the message on
				// the still-empty response.
				response = request switch
				{
					ElevateProxyRequest 					r => await _engine.RequestManager.SendRequestAsync < ElevateProxyRequest, ElevateProxyResponse > ( targetId, r ),
					OnvifMetadataSubscriptionRequest		r => await _engine.RequestManager.SendRequestAsync < OnvifMetadataSubscriptionRequest, OnvifProxyResponse > ( targetId, r ),
					OnvifProxyRequest						r => await _engine.RequestManager.SendRequestAsync < OnvifProxyRequest, OnvifProxyResponse > ( targetId, r ),
					_ => throw new NotSupportedException ( $"Unsupported proxy request type: {request?.GetType ().Name}" ),
				};
			}
			catch ( Exception e )
			{
				response.Error = @"Threw while SendProxyRequest: " + e.Message;
				_logger.LogError ( e, response.Error );
			}

			return response;
		}

		public async Task<Outcome<Size>> GetLiveStreamSize ( Guid cameraId )
		{
			Outcome<Size> outcome = new ();
			if ( !IsLoggedIn )
			{
				outcome.Error = @"Not logged in";
				_logger.LogWarning ( outcome.Error );
				return outcome;
			}

			if ( !cameraId.IsValid () )
			{
				outcome.Error = @"Provided cameraId is not valid";
				_logger.LogWarning ( outcome.Error );
				return outcome;
			}

			try
			{
				var camera = await Task.Run ( () => _engine.GetEntity ( cameraId ) as Camera ); 
				if ( !camera.IsValid () )
				{
					outcome.Error = @"Failed to get the camera entity";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				// Only the first stream usage marked Live is considered; the camera's other usages
				// are ignored.
				var liveStreamUsage = camera.StreamUsages?.FirstOrDefault ( x => x.Usage == StreamingType.Live );
				if ( !liveStreamUsage.IsValid () )
				{
					outcome.Error = @"Failed to get live video stream usage";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				// GetEntity is run through Task.Run here and below so the SDK lookup happens on a
				// pool thread.
				var stream = await Task.Run ( () => _engine.GetEntity ( liveStreamUsage.Stream ) as VideoStream );
				if ( !stream.IsValid () )
				{
					outcome.Error = @"Failed to get the video stream";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				// The size comes from the stream's first video compression only. A missing
				// compression gives 0 for both sides, and each side is then checked with IsValid
				// before the Size is built.
				var w = stream.VideoCompressions?.FirstOrDefault ()?.ResolutionX ?? 0;
				var h = stream.VideoCompressions?.FirstOrDefault()?.ResolutionY ?? 0;

				if ( !w.IsValid () || !h.IsValid () )
				{
					outcome.Error = @"Failed to get the live video stream dimensions";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				outcome.Result = new Size ( w, h );
				return outcome;
			}
			catch ( Exception e )
			{
				outcome.Error = @"Threw while GetLiveSize: " + e.Message;
				_logger.LogError ( e, outcome.Error );
				return outcome;
			}
		}

		public async Task<Outcome> CreateCustomField (
			EntityType				entityType,
			string					name,
			CustomFieldValueType	valueType,
			object?					defaultValue = null )
		{
			Outcome outcome = new ();
			if ( !IsLoggedIn )
			{
				outcome.Error = @"Not logged in";
				_logger.LogWarning ( outcome.Error );
				return outcome;
			}

			try
			{
				var configuration = await Task.Run ( () => _engine.GetEntity ( SystemConfiguration.SystemConfigurationGuid ) as SystemConfiguration );
				if ( !configuration.IsValid () )
				{
					outcome.Error = $"Failed to get the SystemConfiguration entity";
					_logger.LogWarning ( outcome.Error );
					return outcome;
				}

				// Check whether the field is already added
				var existingFields = await configuration.GetCustomFieldsAsync ();
				// Matching is by name alone with ordinal ==, so an existing field with the same
				// name counts as success even if its entity type or value type differs.
				if ( existingFields.OrEmpty ().Any ( x => x.Name == name ) )
				{
					outcome.Success = true;
					return outcome;
				}

				var	customFieldService = configuration.CustomFieldService;
				var field = customFieldService.CreateCustomFieldBuilder ()
					.SetEntityType ( entityType )
					.SetName ( name )
					.SetValueType ( valueType )
					.SetDefaultValue ( defaultValue )
					.Build ();

				// Reaching this point without an exception counts as success; the result of
				// AddCustomFieldAsync is not inspected.
				await customFieldService.AddCustomFieldAsync ( field );
			}
			catch ( Exception e )
			{
				outcome.Error = @"Threw while CreateCustomField: " + e.Message;
				_logger.LogError ( e, outcome.Error );
				return outcome;
			}

			outcome.Success = true;
			return outcome;
		}

		public async Task<bool> RemoveCustomEntityAndType ( Guid clientId )
		{
			Outcome outcome = new ();
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to RemoveCustomEntity, not logged in" );
				return outcome.Success;
			}

			if ( !clientId.IsValid () )
			{
				_logger.LogDebug ( @"Unable to RemoveCustomEntity, invalid clientId" );
				return outcome.Success;
			}

			try
			{
				var sysConfig = await Task.Run ( () => _engine.GetEntity <SystemConfiguration> ( SdkGuids.SystemConfiguration ) );
				if ( sysConfig.IsValid () )
				{
					// When the client's entity exists, the entity is deleted first and then the
					// custom entity type it carries is removed.
					var entity = await GetCustomEntity ( clientId );
					if ( entity.IsValid () )
					{
						await Task.Run ( () => _engine.DeleteEntity ( entity.Guid ) );
						await Task.Run ( () => sysConfig.RemoveCustomEntityType ( entity.CustomEntityType ) );
						outcome.Success = true;
					}
					else
					{
						// When no entity is found, the fallback looks for a type descriptor whose
						// Name equals the client id string and removes that type.
						var descriptors = await Task.Run ( sysConfig.GetCustomEntityTypeDescriptors );
						if ( descriptors.IsValid () )
						{
							var descriptor = descriptors.FirstOrDefault ( x => x.Name == clientId.ToString () );
							if ( descriptor.IsValid () )
							{
								sysConfig.RemoveCustomEntityType ( descriptor.Id );
								outcome.Success = true;
							}
						}
					}
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while RemoveCustomEntity" );
			}

			// False covers every non-removal case: not logged in, invalid id, no system
			// configuration, nothing matched, or an exception.
			return outcome.Success;
		}

		public async Task<CustomEntity?> GetCustomEntity ( Guid clientId )
		{
			CustomEntity? result = null;
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to GetCustomEntity, not logged in" );
				return result;
			}

			if ( !clientId.IsValid () )
			{
				_logger.LogDebug ( @"Unable to GetCustomEntity, invalid clientId" );
				return result;
			}

			try
			{
				CustomEntity? entity = null;
				if ( _engine.ReportManager.CreateReportQuery ( ReportType.Configuration) is not EntityConfigurationQuery query )
				{
					_logger.LogError ( @"Failed to create EntityConfigurationQuery while GetCustomEntity" );
					return result;
				}

				query.EntityTypeFilter.Add ( EntityType.CustomEntity, new byte[] { } );
				query.PageSize				= 1;
				query.MaximumResultCount	= 1;
				// Entities are found by an exact name match on the client Guid's default string
				// form, the same name SetData gives when it creates them.
				query.Name					= clientId.ToString ();
				query.NameSearchMode		= StringSearchMode.Exact;

				// The 10-second limit is passed as milliseconds (10000). Only the first row is
				// used, and its first column is the entity Guid.
				var queryResult = await Task.Run ( () => query.Query ( ( int ) TimeSpan.FromSeconds ( 10 ).TotalMilliseconds ) );
				if ( queryResult.Success && queryResult.Data.Rows.Count > 0 )
				{
					var entityId = ( Guid ) queryResult.Data.Rows[0][0];
					entity = await Task.Run ( () => _engine.GetEntity <CustomEntity> ( entityId ) );
				}

				if ( entity.IsValid () )
				{
					result = entity;
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while GetCustomEntity" );
			}

			return result;
		}

		public async Task<T?> GetData<T> ( Guid clientId )
		{
			var result = default ( T? );
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to GetData, not logged in" );
				return result;
			}

			if ( !clientId.IsValid () )
			{
				_logger.LogDebug ( @"Unable to GetData, invalid clientId" );
				return result;
			}

			// The lock is released when the returned handle is disposed at the end of the method,
			// including the early return from an exception.
			using var _ = await s_dataLock.WaitAsync ();
			try
			{
				var entity = await GetCustomEntity ( clientId );
				if ( entity.IsValid () && entity.Xml.IsValid () )
				{
					// The JSON payload lives in the entity's Xml property, and GetData reads it
					// from there. A missing entity, empty Xml and a deserialization error all
					// return default(T), so callers cannot tell them apart.
					result = _utilities.FromJson < T > ( entity.Xml );
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while GetData" );
			}

			return result;
		}

		public async Task<bool> SetData<T> ( Guid clientId, T data )
		{
			var success = false;
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to SetData, not logged in" );
				return success;
			}

			if ( !clientId.IsValid () )
			{
				_logger.LogDebug ( @"Unable to SetData, invalid clientId" );
				return success;
			}

			// Any value equal to default(T) is refused, which for value types includes 0 and
			// false, so such values can never be stored.
			if ( EqualityComparer < T >.Default.Equals ( data, default ( T ) ) )
			{
				_logger.LogDebug ( @"Unable to SetData, invalid data" );
				return success;
			}

			try
			{
				// Holding the lock across the lookup and the creation stops two concurrent calls
				// for the same client from both finding no entity and both creating one.
				using ( await s_dataLock.WaitAsync () )
				{
					var entity = await GetCustomEntity ( clientId ); 
					if ( !entity.IsValid () )
					{
						var sysConfig = await Task.Run ( () => _engine.GetEntity <SystemConfiguration> ( SdkGuids.SystemConfiguration ) );
						if ( sysConfig.IsValid () )
						{
							// The custom entity type is registered only if it is missing, with no
							// capabilities and the current CustomEntityVersion, before any entity
							// of that type is created.
							var descriptor = await Task.Run ( () => sysConfig.GetCustomEntityTypeDescriptor ( CustomEntityType ) );
							if ( !descriptor.IsValid () )
							{
								descriptor = new CustomEntityTypeDescriptor ( CustomEntityType, CustomEntityType.ToString (), CustomEntityTypeCapabilities.None, CustomEntityVersion );
								await Task.Run ( () => sysConfig.AddOrUpdateCustomEntityType ( descriptor ) );
							}

							entity = await Task.Run ( () => _engine.CreateCustomEntity ( clientId.ToString (), CustomEntityType ) );
						}
					}

					if ( entity.IsValid () )
					{
						var json = _utilities.ToJson ( data );
						// Writing the property is the whole save; success is reported as soon as
						// it is assigned.
						entity.Xml = json;
						success = true;
					}
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while SetData" );
			}

			return success;
		}

		public async Task<bool> UpdateCustomTypeIfRequired ()
		{
			var success = false;
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to UpdateCustomTypeIfRequired, not logged in" );
				return success;
			}

			try
			{
				SystemConfiguration sysConfig;
				using ( await s_dataLock.WaitAsync () )
				{
					sysConfig = await Task.Run ( () => _engine.GetEntity<SystemConfiguration> ( SdkGuids.SystemConfiguration ) );
					if ( sysConfig.IsValid () )
					{
						var descriptor = await Task.Run ( () => sysConfig.GetCustomEntityTypeDescriptor ( CustomEntityType ) );
						// Only older versions are rewritten; the upgrade also resets Capabilities
						// to None.
						if ( descriptor.IsValid () && descriptor!.Version < CustomEntityVersion )
						{
							descriptor.Capabilities = CustomEntityTypeCapabilities.None;
							descriptor.Version		= CustomEntityVersion;
							await Task.Run ( () => sysConfig.AddOrUpdateCustomEntityType ( descriptor ) );
						}
					}

					// Success is reported even when the configuration or the descriptor could not
					// be found; only an exception yields false.
					success = true;
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while RemoveTypeIfVisible" );
			}

			return success;
		}

		public bool IsDranetiaCamera ( Guid cameraId )
		{
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to IsDranetiaCamera, not logged in" );
				return false;
			}

			try
			{
				// Any Guid that does not resolve to a Camera, including one for another entity
				// type, simply returns false.
				if ( _engine.GetEntity ( cameraId ) is not Camera camera )
				{
					return false;
				}

				if ( _engine.GetEntity ( camera.Unit ) is VideoUnit unit && unit.Manufacturer.InsensitiveEquals ( Dranetia ) )
				{
					return true;
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while IsDranetiaCamera" );
			}

			return false;
		}

		public async Task<IReadOnlyCollection < Camera >> GetCameras ( [CanBeNull] CameraQueryOptions options )
		{
			List < Camera > result = new ();
			if ( !IsLoggedIn )
			{
				_logger.LogDebug ( @"Unable to GetCameras, not logged in" );
				return result;
			}

			try
			{
				// When options is null, a default CameraQueryOptions is built from 10, null and
				// the Dranetia constant.
				options ??= new CameraQueryOptions ( 10, null, Dranetia );

				if ( _engine.ReportManager.CreateReportQuery ( ReportType.Configuration ) is not EntityConfigurationQuery query )
				{
					_logger.LogError ( @"Failed to create EntityConfigurationQuery while GetCameras" );
					return result;
				}

				query.EntityTypeFilter.Add ( EntityType.Camera, new byte[] { } );
				query.Page					= 1;

				if ( options.NameFilter.IsValid () )
				{
					query.Name					= options.NameFilter;
					// The name filter is a substring match, and it is added only when
					// options.NameFilter passes IsValid.
					query.NameSearchMode		= StringSearchMode.Contains;
				}

				var queryResult = await Task.Run ( () => query.Query ( ) );
				if ( queryResult.Success )
				{
					_logger.LogInfo ( $@"Found {queryResult.Data.Rows.Count} cameras" );
					foreach ( System.Data.DataRow row in queryResult.Data.Rows )
					{
						if ( !row.ItemArray.Any () )
						{
							continue;
						}

						// A first item that is not a Guid throws here. The outer catch then
						// returns whatever cameras were already collected.
						var id = ( Guid ) row.ItemArray[0];
						if ( !id.IsValid () )
						{
							continue;
						}

						if ( _engine.GetEntity ( id ) is not Camera camera )
						{
							continue;
						}

						if ( options.Manufacturer.IsValid () )
						{
							// A camera is dropped only when its unit resolves to a VideoUnit with
							// a different manufacturer; a camera whose unit does not resolve is
							// kept.
							if ( _engine.GetEntity ( camera.Unit ) is VideoUnit vu && !vu.Manufacturer.InsensitiveEquals ( options.Manufacturer ) )
							{
								continue;
							}
						}

						result.Add ( camera );
						// Counting uses accepted cameras, not scanned rows. With Count 10 and
						// three rows filtered out, the loop stops at the thirteenth row. A Count
						// that is never reached by equality scans every row.
						if ( result.Count == options.Count )
						{
							break;
						}
					}
				}
				else
				{
					if ( queryResult.Error.IsValid () )
					{
						_logger.LogWarning ( $@"Error during query - {queryResult.Error}"  );
					}
				}
			}
			catch ( Exception e )
			{
				_logger.LogError ( e, @"Threw while GetCameras" );
			}

			return result;
		}

		public IObservable<LiveMetadataInfo> GetLiveMetadata ( Workspace workspace )
		{
			lock ( s_liveMetadataLock )
			{
				// While a shared stream exists it is returned as is, and the workspace argument of
				// later calls is not used.
				if ( s_liveMetadata.IsValid () )
				{
					return s_liveMetadata;
				}

				s_liveMetadata =
					Observable.Create < LiveMetadataInfo > ( observer =>
						{
							// Each incoming OnvifMetadataDataRequest is pushed to subscribers as a
							// LiveMetadataInfo and answered with an empty OnvifProxyResponse.
							Func < OnvifMetadataDataRequest, RequestManagerContext, Task < OnvifProxyResponse > > handler = async ( request, context ) =>
							{
								observer.OnNext ( new LiveMetadataInfo ( request.CameraId, request.Metadata ) );
								return new OnvifProxyResponse ();
							};

							// Publish and RefCount below make this handler register once, when the
							// first subscriber attaches, rather than once per subscriber.
							workspace.Sdk.RequestManager.AddAsyncRequestHandler < OnvifMetadataDataRequest, OnvifProxyResponse > ( handler );

							// Runs when the last subscriber leaves: it unregisters the handler,
							// completes the stream, and clears the shared field so the next call
							// registers again on the workspace it is given.
							return Disposable.Create ( () =>
							{
								workspace.Sdk.RequestManager.RemoveAsyncRequestHandler < OnvifMetadataDataRequest, OnvifProxyResponse > ( handler );

								observer.OnCompleted ();
								lock ( s_liveMetadataLock )
								{
									s_liveMetadata = null;
								}
							} );
						} )
						.Publish ()
						.RefCount ();
			}

			return s_liveMetadata;
		}

#endregion
	}
}
