/*
 * Creates a Binding whose source is an explicit object rather than the element's DataContext,
 * applies it to a dependency property of a WPF element, and returns the resulting expression so
 * callers can update or clear it later. The three overloads differ only in target element type and
 * path form: a string path for content elements, a string path with an optional converter for
 * framework elements, and a DependencyProperty path for framework elements.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions
{
    public static class BindingExtensions
    {
        /// <summary>
        /// This overload takes no converter. PropertyPath parses the string, so a dotted path such
        /// as "Item.Name" walks nested properties of the source.
        /// </summary>
        public static BindingExpressionBase CreateBindingForProperty(
            this FrameworkContentElement element,
            DependencyProperty elementProperty,
            string propertyName,
            object source)
        {
            Binding binding = new Binding()
            {
                Path = new PropertyPath(propertyName),
                Source = source
            };

            return element.SetBinding(elementProperty, binding);
        }

        public static BindingExpressionBase CreateBindingForProperty(
            this FrameworkElement element,
            DependencyProperty elementProperty,
            string propertyName,
            object source,
            IValueConverter? converter = null,
            object? converterParameter = null)
        {
            Binding binding = new Binding()
            {
                Path = new PropertyPath(propertyName),
                Source = source,
                Converter = converter,
                ConverterParameter = converterParameter
            };

            return element.SetBinding(elementProperty, binding);
        }

        /// <summary>
        /// A PropertyPath built from a DependencyProperty resolves that exact property on the
        /// source instead of looking it up by name.
        /// </summary>
        public static BindingExpressionBase CreateBindingForProperty(
            this FrameworkElement element,
            DependencyProperty elementProperty,
            DependencyProperty pathProperty,
            object source,
            IValueConverter? converter = null,
            object? converterParameter = null)
        {
            Binding binding = new Binding()
            {
                Path = new PropertyPath(pathProperty),
                Source = source,
                Converter = converter,
                ConverterParameter = converterParameter
            };

            return element.SetBinding(elementProperty, binding);
        }
    }
}
