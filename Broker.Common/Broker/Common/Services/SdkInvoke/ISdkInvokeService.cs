using System.Threading.Tasks;

namespace Broker.Common.Services.SdkInvoke
{
    /// <summary>
    /// What only the host's SDK can answer, implemented by each host plug-in.
    /// </summary>
    public interface ISdkInvokeService
    {
        /// <summary>The host's camera entity that later calls are about.</summary>
        void SetActiveCamera(object camera);

        /// <summary>The host's name for a camera preset, or the name given.</summary>
        Task<string> TranslatePresetName(string presetName);
    }
}
