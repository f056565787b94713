using Broker.AnalyticsConfig.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Selectors
{
    /// <summary>
    /// Provides functionality to select view for rules based on the rule type.
    /// </summary>
    public class RuleSettingsTemplateSelector : DataTemplateSelector
    {
        private static readonly FrameworkElementFactory _empty = new FrameworkElementFactory(typeof(ContentControl));

        /// <summary>
        /// Selects the right view for each rule.
        /// </summary>
        /// <param name="item">view model of add/edit rule view, container will contain a view corresponding with this view model instance.</param>
        /// <param name="container">
        /// view that will be given a template by calling this method, it should be the same view as item parameter corresponds with.
        /// </param>
        /// <returns>Template object with view that corresponds with container and item object.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is AddEditUnityViewModel unityItem && container is FrameworkElement elementUnity)
            {
                AddEditUnityViewModel vm = unityItem;

                if (vm.IsTavgPoly)
                    return elementUnity.FindResource("TavgPolyControlTemplate") as DataTemplate;
                else if (vm.IsPelravelAnaPoly)
                    return elementUnity.FindResource("PelravelAnaPolyControlTemplate") as DataTemplate;
                else if (vm.IsPelravelAnaVidPoly)
                    return elementUnity.FindResource("PelravelAnaVidPolyControlTemplate") as DataTemplate;
                else if (vm.IsDynamicPrivacyMask)
                    return elementUnity.FindResource("DynamicPrivacyMaskControlTemplate") as DataTemplate;

            }
            else if (item is AddEditWelneriaViewModel welneriaItem && container is FrameworkElement elementWelneria)
            {
                AddEditWelneriaViewModel vm = welneriaItem;

                if (vm.IsDetectionZone)
                    return elementWelneria.FindResource("ObjectInZoneControlTemplate") as DataTemplate;
                else if (vm.IsObjectLineCounter)
                    return elementWelneria.FindResource("ObjectLineCounterControlTemplate") as DataTemplate;
                else if (vm.IsWrongWayZone)
                    return elementWelneria.FindResource("WrongWayZoneControlTemplate") as DataTemplate;
            }
            return new DataTemplate { VisualTree = _empty };
        }
    }
}
