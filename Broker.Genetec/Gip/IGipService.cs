using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Types;
using Broker.Common.Types.Genetec;
using Broker.Genetec.Services.Gip.Types;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Entities.CustomFields;
using Genetec.Sdk.Workspace;

namespace Broker.Genetec.Services.Gip
{
    /// <summary>
    /// Platform service of the Genetec host: proxy requests to the server plug-in, unit credentials,
    /// stream size, custom fields, per-client data in a custom entity, cameras and live metadata.
    /// </summary>
    public interface IGipService
    {
        bool IsLoggedIn { get; }

        Task<Outcome<SdkUnitAuth>> GetUnitAuth(Guid videoUnitId);

        Task<ProxyResponse> SendProxyRequest(ProxyRequest request, Guid targetId = default);

        Task<Outcome<Size>> GetLiveStreamSize(Guid cameraId);

        Task<Outcome> CreateCustomField(EntityType entityType, string name, CustomFieldValueType valueType, object? defaultValue = null);

        Task<bool> RemoveCustomEntityAndType(Guid clientId);

        Task<CustomEntity?> GetCustomEntity(Guid clientId);

        Task<T?> GetData<T>(Guid clientId);

        Task<bool> SetData<T>(Guid clientId, T data);

        Task<bool> UpdateCustomTypeIfRequired();

        bool IsDranetiaCamera(Guid cameraId);

        Task<IReadOnlyCollection<Camera>> GetCameras(CameraQueryOptions options);

        IObservable<LiveMetadataInfo> GetLiveMetadata(Workspace workspace);
    }
}
