/*
 * Shared string keys: region and view names used for navigation, and keys for values passed
 * between views.
 */
namespace Broker.Ui.Types
{
  static class Const
  {
    /// <summary>
    /// Region and view lookups match by exact string, so a renamed value must match everywhere the
    /// same name is registered.
    /// </summary>
    public const string MainRegion = "MainRegion";
    public const string AddEditFirmwareRegion = "AddEditFirmwareRegion";
    public const string DashboardView = "DashboardView";
    public const string AddEditTemplateView = "AddEditTemplateView";
    public const string AddEditWelneriaView = "AddEditWelneriaView";
    public const string AddEditUnityView = "AddEditUnityView";

    // notification properties
    public const string RuleItemsNp = "RuleItemsNp";
    /// <summary>
    /// Each value equals its constant's name. Using these constants instead of literals keeps the
    /// keys identical on the sending and receiving sides.
    /// </summary>
    public const string OnvifEndpointNp = "OnvifEndpointNp";
    public const string RuleItemNp = "RuleItemNp";
    public const string OnvifServiceNp = "OnvifServiceNp";
    public const string IsEditModeNp = "IsEditModeNp";
    public const string FirmwareNp = "FirmwareNp";
    public const string SelectedPresetNp = "SelectedPresetNp";

    // notification properties for dashboard
    public const string SupportedRulesNp = "SupportedRulesNp";

    // Ixsario control
    public const string IxsarioControlNp = "IxsarioControlNp";
  }
}
