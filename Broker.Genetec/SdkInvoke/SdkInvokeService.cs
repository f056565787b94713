/*
 * Replaces preset names made of a prefix and a number with the PTZ preset name that the active
 * Genetec camera reports, and passes any other name through unchanged. SetActiveCamera has to be
 * called first, and an object that is not a Camera is stored as null.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.SdkInvoke;
using Genetec.Sdk.Entities;

namespace Broker.Genetec.Services.SdkInvoke
{
    internal class SdkInvokeService : ISdkInvokeService
    {
        private Camera _camera;

        private static string PresetPrefix { get; } = "Omni";

        private bool IsCameraSet => _camera.IsValid();

        public void SetActiveCamera(object camera)
        {
            _camera = camera as Camera;
        }

        public async Task<string> TranslatePresetName(string presetName)
        {
            int presetId = 0;
            // For example, "Omni12" passes: the text after the prefix, "12", parses to presetId
            // 12. The bare prefix is rejected, so the substring is never empty, and
            // NumberStyles.Any also accepts forms such as surrounding whitespace.
            var isPtzPreset = IsCameraSet &&
                              presetName.IsValid() &&
                              presetName.StartsWith(PresetPrefix) &&
                              presetName.Equals(PresetPrefix) == false &&
                              int.TryParse(
                                  presetName.Substring(PresetPrefix.Length,
                                      presetName.Length - PresetPrefix.Length),
                                  NumberStyles.Any,
                                  CultureInfo.InvariantCulture,
                                  out presetId);

            if (isPtzPreset == false)
            {
                return presetName;
            }

            // The SDK lookup runs on the thread pool. If the result is invalid, the caller's
            // original name is returned.
            var ptzPresetName = await Task.Run(() => _camera?.GetPtzPresetName(presetId));
            if (ptzPresetName.IsValid())
            {
                presetName = ptzPresetName;
            }

            return presetName;
        }
    }
}
