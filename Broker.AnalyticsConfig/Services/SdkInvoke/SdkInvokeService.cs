/*
 * A do-nothing service: SetActiveCamera ignores its camera, and TranslatePresetName hands back the
 * given name unchanged as an already completed task.
 */
using System.Threading.Tasks;
using Broker.Common.Services.SdkInvoke;

namespace Broker.AnalyticsConfig.Services.SdkInvoke
{
  internal class SdkInvokeService : ISdkInvokeService
  {
    public void SetActiveCamera(object camera) { }
    public Task<string> TranslatePresetName(string presetName) { return Task.FromResult(presetName); }
  }
}
