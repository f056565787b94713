/*
 * Picks the WPF settings template for a rule editor from flags on the view model. For Unity rules,
 * the first true flag in a fixed order names a resource key, which is looked up from the container
 * element. Welneria rules use a shorter list. Anything unmatched, including a container that is
 * not a FrameworkElement, gets a template whose visual tree is one empty ContentControl.
 */
using Broker.Ui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Broker.Ui.Selectors
{
    public class RuleSettingsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// One factory is shared by every fallback template; each fallback still builds a new
        /// DataTemplate around it.
        /// </summary>
        private static readonly FrameworkElementFactory _empty =
            new FrameworkElementFactory(typeof(ContentControl));

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is AddEditUnityViewModel vm)
            {
                if (container is FrameworkElement element)
                {
                    // Arms are tested top to bottom, so the first true flag wins. For example, a
                    // view model with both IsObjectPresentRepeated and IsObjectPresent true gets
                    // ObjectPresentRepeatedControlTemplate. FindResource throws when a key is not
                    // found, and the as-cast gives null when the resource is not a DataTemplate.
                    return vm switch
                    {
                        { IsAudioDetector: true } => element.FindResource("AudioDetectorControlTemplate") as DataTemplate,
                        { IsCrowdGrowthAnomaly: true } => element.FindResource("CrowdGrowthAnomalyControlTemplate") as DataTemplate,
                        { IsCrowdSizeAnomaly: true } => element.FindResource("CrowdSizeAnomalyControlTemplate") as DataTemplate,
                        { IsCrowdSizeThreshold: true } => element.FindResource("CrowdSizeThresholdControlTemplate") as DataTemplate,
                        { IsDynamicPrivacyMask: true } => element.FindResource("DynamicPrivacyMaskControlTemplate") as DataTemplate,
                        { IsObjectCrosses: true } => element.FindResource("ObjectCrossesControlTemplate") as DataTemplate,
                        { IsObjectEnters: true } => element.FindResource("ObjectEntersControlTemplate") as DataTemplate,
                        { IsObjectLeaves: true } => element.FindResource("ObjectLeavesControlTemplate") as DataTemplate,
                        { IsObjectLoitering: true } => element.FindResource("ObjectLoiteringControlTemplate") as DataTemplate,
                        { IsObjectNotPresent: true } => element.FindResource("ObjectNotPresentControlTemplate") as DataTemplate,
                        { IsObjectPresentRepeated: true } => element.FindResource("ObjectPresentRepeatedControlTemplate") as DataTemplate,
                        { IsObjectPresent: true } => element.FindResource("ObjectPresentControlTemplate") as DataTemplate,
                        { IsObjectsInAreaAutoTrack: true } => element.FindResource("ObjectsInAreaAutoTrackControlTemplate") as DataTemplate,
                        { IsObjectStops: true } => element.FindResource("ObjectStopsControlTemplate") as DataTemplate,
                        { IsProhibitedDirection: true } => element.FindResource("ProhibitedDirectionControlTemplate") as DataTemplate,
                        { IsRadiometricTemperatureChange: true } => element.FindResource("RadiometricTemperatureChangeControlTemplate") as DataTemplate,
                        { IsRadiometricTemperatureThreshold: true } => element.FindResource("RadiometricTemperatureThresholdControlTemplate") as DataTemplate,
                        { IsSmartMotion: true } => element.FindResource("SmartMotionControlTemplate") as DataTemplate,
                        { IsObjectAbandoned: true } => element.FindResource("ObjectAbandonedTemplate") as DataTemplate,
                        { IsObjectRemoved: true } => element.FindResource("ObjectRemovedTemplate") as DataTemplate,
                        _ => new DataTemplate { VisualTree = _empty },
                    };
                }
            }

            // Reached only when item is not a Unity view model, or when the Unity branch was
            // skipped because container was not a FrameworkElement.
            if (item is AddEditWelneriaViewModel avm)
            {
                if (container is FrameworkElement element)
                {
                    return avm switch
                    {
                        { IsDetectionZone: true } => element.FindResource("ObjectInZoneControlTemplate") as DataTemplate,
                        { IsObjectLineCounter: true } => element.FindResource("ObjectLineCounterControlTemplate") as DataTemplate,
                        { IsWrongWayZone: true } => element.FindResource("WrongWayZoneControlTemplate") as DataTemplate,
                        _ => new DataTemplate { VisualTree = _empty },
                    };
                }
            }

            // Covers any other item type, a null item and a container that is not a
            // FrameworkElement.
            return new DataTemplate { VisualTree = _empty };
        }
    }
}
