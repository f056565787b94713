/*
 * Attached property that lets XAML bind digital zoom on an ImageViewerWpfControl by forwarding
 * each new bool value to its EnableDigitalZoom.
 */
using System.Windows;
using VideoOS.Platform.Client;

namespace Milestone.ClientViews.Features.PanoView.Assists;

/// <summary>
/// Provides binding support for data-binding on <see cref="ImageViewerWpfControl"/>s.
/// </summary>
public static class ImageViewerWpfControlAssist
{
   public static readonly DependencyProperty BindableEnableDigitalZoomProperty =
   DependencyProperty.RegisterAttached(
      "BindableEnableDigitalZoom",
      typeof(bool?),
      typeof(ImageViewerWpfControlAssist),
      new PropertyMetadata(defaultValue: null!, OnBindableEnableDigitalZoomChanged));

   public static void SetBindableEnableDigitalZoom(DependencyObject element, bool? value) => element.SetValue(BindableEnableDigitalZoomProperty, value);
   
   public static bool? GetBindableEnableDigitalZoom(DependencyObject element) => (bool?)element.GetValue(BindableEnableDigitalZoomProperty);

   /// <summary>
   /// Only controls that are already loaded are updated, so a value that changes before load is not
   /// applied here. A null value is ignored, leaving zoom as it was.
   /// </summary>
   private static void OnBindableEnableDigitalZoomChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
   {
      if (d is ImageViewerWpfControl imageViewerWpfControl && imageViewerWpfControl.IsLoaded)
      {
         if (e.NewValue is bool isDigitalZoomEnabled)
         {
            imageViewerWpfControl.EnableDigitalZoom = isDigitalZoomEnabled;
         }
      }
   }
}
