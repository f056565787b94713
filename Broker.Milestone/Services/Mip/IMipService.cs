using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Common.Interfaces;
using Broker.Milestone.Services.Mip.Types;

namespace Broker.Milestone.Services.Mip;

/// <summary>
/// The VMS as the plugins see it: cameras by kind, their state, stored options and live metadata.
/// Set up after logon, torn down at logoff.
/// </summary>
public interface IMipService : IHasLifecycle
{
  IObservable<string> GetMetadataLiveSource(MipCamera camera);

  Task<IReadOnlyList<MipCamera>> GetHaloCameras();

  Task<IReadOnlyList<MipCamera>> GetOnvifCameras();

  Task<IReadOnlyList<MipCamera>> GetPelravelCameras();

  Task<IReadOnlyList<MipCamera>> GetDranetiaCameras();

  Task<IReadOnlyList<MipCamera>> GetGalrarelCameras();

  Task<IReadOnlyList<MipCamera>> GetOnlinePelravelAdvAnalyticsCameras();

  Task<IReadOnlyList<MipCamera>> GetOnlineGalrarelAnnexCameras();

  bool ItemIsResponding(Guid objectId);

  Task<bool> TrySetConfiguration<T>(Guid id, bool isPrivate, T data);

  Task<T> GetConfiguration<T>(Guid id, bool isPrivate);
}
