/*
 * Registers two attached properties, a boolean IsReady and an untyped Value, with the static
 * get/set pair XAML needs, and adds a typed lookup of application resources.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Broker.Ui.Themes.Types
{
    static class Helpers
    {
        public static readonly DependencyProperty IsReadyProperty;
        public static readonly DependencyProperty ValueProperty;
        static Helpers()
        {
            IsReadyProperty = DependencyProperty.RegisterAttached("IsReady", typeof(bool), typeof(Helpers), new PropertyMetadata());
            ValueProperty = DependencyProperty.RegisterAttached("Value", typeof(object), typeof(Helpers), new PropertyMetadata());
        }
        public static bool GetIsReady(DependencyObject obj)
        {
            // Unset, the property yields the type default false, so the unboxing cast does not
            // fail.
            return (bool)obj.GetValue(IsReadyProperty);
        }

        public static void SetIsReady(DependencyObject obj, bool value)
        {
            obj.SetValue(IsReadyProperty, value);
        }


        public static object GetValue(DependencyObject obj)
        {
            return obj.GetValue(ValueProperty);
        }

        public static void SetValue(DependencyObject obj, object value)
        {
            obj.SetValue(ValueProperty, value);
        }

        public static T GetResource<T>(string resourceName) where T : class
        {
            // Gives null when the key is missing or when the resource is not a T; callers cannot
            // tell which case happened.
            object obj = Application.Current.TryFindResource(resourceName);
            return obj as T;
        }
    }
}
