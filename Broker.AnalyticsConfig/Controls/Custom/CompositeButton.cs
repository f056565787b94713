/*
 * A button whose four state images are filled in from resources found by name whenever PrefixName
 * changes. The callback fills the image properties, and the control's style can then show the
 * matching image for each state. Images can also be set directly, but the next PrefixName change
 * overwrites all four.
 */
using Broker.AnalyticsConfig.Extensions;
using Broker.Common.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Broker.AnalyticsConfig.Controls.Custom
{
  internal class CompositeButton : Button
  {
    /// <summary>
    /// Only this property has a change callback, so setting PrefixName is what fills the four image
    /// properties below.
    /// </summary>
    public static readonly DependencyProperty PrefixNameProperty = DependencyProperty.Register("PrefixName", typeof(string), typeof(CompositeButton), new PropertyMetadata(null, OnPrefixName));
    public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage", typeof(ImageSource), typeof(CompositeButton), new PropertyMetadata(null));
    public static readonly DependencyProperty HoverImageProperty = DependencyProperty.Register("HoverImage", typeof(ImageSource), typeof(CompositeButton), new PropertyMetadata(null));
    public static readonly DependencyProperty PressedImageProperty = DependencyProperty.Register("PressedImage", typeof(ImageSource), typeof(CompositeButton), new PropertyMetadata(null));
    public static readonly DependencyProperty DisabledImageProperty = DependencyProperty.Register("DisabledImage", typeof(ImageSource), typeof(CompositeButton), new PropertyMetadata(null));


    static CompositeButton()
    {
      // Points the default style key at this type, so WPF applies the style keyed by
      // CompositeButton rather than Button's.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(CompositeButton), new FrameworkPropertyMetadata(typeof(CompositeButton)));
    }

    public CompositeButton()
    {
      Resources.SetTheme();
    }

    public string PrefixName
    {
      get { return (string)GetValue(PrefixNameProperty); }
      set { SetValue(PrefixNameProperty, value); }
    }
    public ImageSource NormalImage
    {
      get { return (ImageSource)GetValue(NormalImageProperty); }
      set { SetValue(NormalImageProperty, value); }
    }
    public ImageSource HoverImage
    {
      get { return (ImageSource)GetValue(HoverImageProperty); }
      set { SetValue(HoverImageProperty, value); }
    }
    public ImageSource PressedImage
    {
      get { return (ImageSource)GetValue(PressedImageProperty); }
      set { SetValue(PressedImageProperty, value); }
    }
    public ImageSource DisabledImage
    {
      get { return (ImageSource)GetValue(DisabledImageProperty); }
      set { SetValue(DisabledImageProperty, value); }
    }

    private static void OnPrefixName(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (d is not CompositeButton compositeButton) return;
      // A null prefix returns here and leaves the current images unchanged, unlike a prefix that
      // fails IsValid, which clears them.
      if (e.NewValue is not string prifix) return;

      if (prifix.IsValid())
      {
        // Resource keys are the prefix plus a suffix: prefix "Save" looks up "Save", "SaveHover",
        // "SavePressed" and "SaveDisabled"; a key that is missing or isn't an ImageSource gives
        // null for that image.
        compositeButton.NormalImage = compositeButton.TryFindResource(prifix) as ImageSource;
        compositeButton.HoverImage = compositeButton.TryFindResource(prifix + "Hover") as ImageSource;
        compositeButton.PressedImage = compositeButton.TryFindResource(prifix + "Pressed") as ImageSource;
        compositeButton.DisabledImage = compositeButton.TryFindResource(prifix + "Disabled") as ImageSource;
      }
      else
      {
        compositeButton.NormalImage = null;
        compositeButton.HoverImage = null;
        compositeButton.PressedImage = null;
        compositeButton.DisabledImage = null;
      }
    }
  }
}
