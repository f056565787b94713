using System.Xml;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.Common.Services.Onvif;

namespace Broker.AnalyticsConfig.Rules.Types;

/// <summary>
/// This record serves one purpose only: to act as a pretty wrapper
/// for the arguments needed to execute certain rule methods.
/// </summary>
internal record NewRuleArgs(IOnvifService Onvif, IFirmware Firmware, XmlQualifiedName FQRTN, string? RuleName = null, IPresetItem? SelectedPreset = null);
