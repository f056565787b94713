// Stand-in for Prism's MVVM helpers (Prism is not served here).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Prism.Ioc;

namespace Prism.Mvvm
{
    /// <summary>
    /// A property-change base and a view-model locator; the locator differs from Prism in a second
    /// naming try and in setting DataContext through reflection.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }

    /// <summary>
    /// AutoWireViewModel="True" resolves the view model named after the view (".Views." becomes
    /// ".ViewModels.", "XView" becomes "XViewModel", "X" becomes "XViewModel") through the container
    /// and makes it the view's DataContext.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool?), typeof(ViewModelLocator), new PropertyMetadata(null, AutoWireViewModelChanged));

        public static bool? GetAutoWireViewModel(DependencyObject obj) => (bool?)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool? value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void AutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is not true)
                return;
            var viewType = d.GetType();
            var baseName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            // For a view named XView that has no XViewModel, the fallback tries XViewViewModel;
            // Prism stops after the first name.
            var viewModelType = viewType.Assembly.GetType(baseName + (baseName.EndsWith("View") ? "Model" : "ViewModel"))
                                ?? viewType.Assembly.GetType(baseName + "ViewModel");
            if (viewModelType == null)
                return;
            viewType.GetProperty("DataContext")?.SetValue(d, ContainerLocator.Container.Resolve(viewModelType));
        }
    }
}
