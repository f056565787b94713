/*
 * A camera preset with its token, name and ONVIF Preset. GoToPreset moves the camera there and
 * reports success.
 */
using Broker.Common.Services.Onvif.Types;
using System.Threading.Tasks;

namespace Broker.Ui.Rules.Types.Presets
{
  internal interface IPresetItem
  {
    string Token { get; }

    string Name { get; }

    Preset Preset { get; }

    Task<bool> GoToPreset();
  }
}
