using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

#pragma warning disable CS8632, RS0030, IDE0052
#nullable disable
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas
{
    /// <summary>
    /// Contains attached properties and other helpers for Easy XAML Styling
    /// </summary>
    public static class UXGHelper
    {
        private static object GetDefaultBackground()
        {
            return Application.Current.TryFindResource("RegularBackgroundBrush") as Brush;
        }

        /// <summary>
        /// <para>When set, Provides a default Background value for all child controls.</para> 
        /// <para>Default Value: "RegularBackgroundBrush" static resource dictionary brush.</para>
        /// </summary>
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.RegisterAttached("Background", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(GetDefaultBackground(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Gets the background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(BackgroundProperty);
        }

        /// <summary>
        /// Sets the background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(BackgroundProperty, value);
        }


        /// <summary>
        /// The is high visibility property
        /// </summary>
        public static readonly DependencyProperty IsHighVisibilityProperty = DependencyProperty.RegisterAttached("IsHighVisibility", typeof(bool?), typeof(UXGHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets the is high visibility.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool? GetIsHighVisibility(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsHighVisibilityProperty);
        }

        /// <summary>
        /// Sets the is high visibility.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsHighVisibility(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsHighVisibilityProperty, value);
        }


        private static System.Collections.Generic.Dictionary<Uri, ResourceDictionary> CACHE { get; } = new Dictionary<Uri, ResourceDictionary>();

        /// <summary>
        /// The normal image property
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.RegisterAttached("NormalImage", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the normal image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ImageSource GetNormalImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(NormalImageProperty);
        }

        /// <summary>
        /// Sets the normal image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetNormalImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(NormalImageProperty, value);
        }


        /// <summary>
        /// The hover image property
        /// </summary>
        public static readonly DependencyProperty HoverImageProperty = DependencyProperty.RegisterAttached("HoverImage", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the hover image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ImageSource GetHoverImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(HoverImageProperty);
        }

        /// <summary>
        /// Sets the hover image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(HoverImageProperty, value);
        }


        /// <summary>
        /// The disabled image property
        /// </summary>
        public static readonly DependencyProperty DisabledImageProperty = DependencyProperty.RegisterAttached("DisabledImage", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the disabled image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ImageSource GetDisabledImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(DisabledImageProperty);
        }

        /// <summary>
        /// Sets the disabled image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(DisabledImageProperty, value);
        }


        /// <summary>
        /// The pressed image property
        /// </summary>
        public static readonly DependencyProperty PressedImageProperty = DependencyProperty.RegisterAttached("PressedImage", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the pressed image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ImageSource GetPressedImage(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(PressedImageProperty);
        }

        /// <summary>
        /// Sets the pressed image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetPressedImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(PressedImageProperty, value);
        }


        /// <summary>
        /// The normal indeterminate mark brush property
        /// </summary>
        public static readonly DependencyProperty NormalIndeterminateMarkBrushProperty = DependencyProperty.RegisterAttached("NormalIndeterminateMarkBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the normal indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Brush.</returns>
        public static Brush GetNormalIndeterminateMarkBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(NormalIndeterminateMarkBrushProperty);
        }

        /// <summary>
        /// Sets the normal indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetNormalIndeterminateMarkBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(NormalIndeterminateMarkBrushProperty, value);
        }


        /// <summary>
        /// The hover indeterminate mark brush property
        /// </summary>
        public static readonly DependencyProperty HoverIndeterminateMarkBrushProperty = DependencyProperty.RegisterAttached("HoverIndeterminateMarkBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Brush.</returns>
        public static Brush GetHoverIndeterminateMarkBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverIndeterminateMarkBrushProperty);
        }

        /// <summary>
        /// Sets the hover indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverIndeterminateMarkBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverIndeterminateMarkBrushProperty, value);
        }


        /// <summary>
        /// The disabled indeterminate mark brush property
        /// </summary>
        public static readonly DependencyProperty DisabledIndeterminateMarkBrushProperty = DependencyProperty.RegisterAttached("DisabledIndeterminateMarkBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Brush.</returns>
        public static Brush GetDisabledIndeterminateMarkBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisabledIndeterminateMarkBrushProperty);
        }

        /// <summary>
        /// Sets the disabled indeterminate mark brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledIndeterminateMarkBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisabledIndeterminateMarkBrushProperty, value);
        }

        /// <summary>
        /// The hover background property
        /// </summary>
        public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.RegisterAttached("HoverBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Gets the hover background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverBackgroundProperty);
        }

        /// <summary>
        /// Sets the hover background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverBackgroundProperty, value);
        }


        /// <summary>
        /// The hover border brush property
        /// </summary>
        public static readonly DependencyProperty HoverBorderBrushProperty = DependencyProperty.RegisterAttached("HoverBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverBorderBrushProperty);
        }

        /// <summary>
        /// Sets the hover border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverBorderBrushProperty, value);
        }


        /// <summary>
        /// The disabled background property
        /// </summary>
        public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.RegisterAttached("DisabledBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetDisabledBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisabledBackgroundProperty);
        }

        /// <summary>
        /// Sets the disabled background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisabledBackgroundProperty, value);
        }


        /// <summary>
        /// The disabled foreground property
        /// </summary>
        public static readonly DependencyProperty DisabledForegroundProperty = DependencyProperty.RegisterAttached("DisabledForeground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetDisabledForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisabledForegroundProperty);
        }

        /// <summary>
        /// Sets the disabled foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisabledForegroundProperty, value);
        }


        /// <summary>
        /// The disabled border brush property
        /// </summary>
        public static readonly DependencyProperty DisabledBorderBrushProperty = DependencyProperty.RegisterAttached("DisabledBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetDisabledBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisabledBorderBrushProperty);
        }

        /// <summary>
        /// Sets the disabled border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisabledBorderBrushProperty, value);
        }

        /// <summary>
        /// The focused border brush property
        /// </summary>
        public static readonly DependencyProperty FocusedBorderBrushProperty = DependencyProperty.RegisterAttached("FocusedBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(GetActiveABrush()));

        /// <summary>
        /// Gets the active abrush.
        /// </summary>
        /// <returns>Brush.</returns>
        private static Brush GetActiveABrush()
        {
            return Application.Current.FindResource("ColorActiveABrush") as Brush;
        }

        /// <summary>
        /// Gets the focused border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetFocusedBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(FocusedBorderBrushProperty);
        }

        /// <summary>
        /// Sets the focused border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetFocusedBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(FocusedBorderBrushProperty, value);
        }


        /// <summary>
        /// The is warning mode property
        /// </summary>
        public static readonly DependencyProperty IsWarningModeProperty = DependencyProperty.RegisterAttached("IsWarningMode", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is warning mode.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static bool GetIsWarningMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsWarningModeProperty);
        }

        /// <summary>
        /// Sets the is warning mode.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetIsWarningMode(DependencyObject obj, bool value)
        {
            obj.SetValue(IsWarningModeProperty, value);
        }

        /// <summary>
        /// Gets the default warning mode border brush.
        /// </summary>
        /// <returns>System.Object.</returns>
        private static object GetDefaultWarningModeBorderBrush()
        {
            return Application.Current.TryFindResource("WarningModeBorderBrush") as Brush;
        }

        /// <summary>
        /// The warning mode border brush property
        /// </summary>
        public static readonly DependencyProperty WarningModeBorderBrushProperty = DependencyProperty.RegisterAttached("WarningModeBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(GetDefaultWarningModeBorderBrush()));
        /// <summary>
        /// Gets the warning mode border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetWarningModeBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(WarningModeBorderBrushProperty);
        }

        /// <summary>
        /// Sets the warning mode border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetWarningModeBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(WarningModeBorderBrushProperty, value);
        }


        /// <summary>
        /// The warning mode tool tip property
        /// </summary>
        public static readonly DependencyProperty WarningModeToolTipProperty = DependencyProperty.RegisterAttached("WarningModeToolTip", typeof(string), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the warning mode tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.String.</returns>
        public static string GetWarningModeToolTip(DependencyObject obj)
        {
            return (string)obj.GetValue(WarningModeToolTipProperty);
        }

        /// <summary>
        /// Sets the warning mode tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetWarningModeToolTip(DependencyObject obj, string value)
        {
            obj.SetValue(WarningModeToolTipProperty, value);
        }


        /// <summary>
        /// The toggle button style property
        /// </summary>
        public static readonly DependencyProperty ToggleButtonStyleProperty = DependencyProperty.RegisterAttached("ToggleButtonStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the toggle button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetToggleButtonStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ToggleButtonStyleProperty);
        }

        /// <summary>
        /// Sets the toggle button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetToggleButtonStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ToggleButtonStyleProperty, value);
        }

        /// <summary>
        /// The hover foreground property
        /// </summary>
        public static readonly DependencyProperty HoverForegroundProperty = DependencyProperty.RegisterAttached("HoverForeground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverForegroundProperty);
        }

        /// <summary>
        /// Sets the hover foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverForegroundProperty, value);
        }


        /// <summary>
        /// The pressed background property
        /// </summary>
        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.RegisterAttached("PressedBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the pressed background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetPressedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressedBackgroundProperty);
        }

        /// <summary>
        /// Sets the pressed background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetPressedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressedBackgroundProperty, value);
        }


        /// <summary>
        /// The pressed border brush property
        /// </summary>
        public static readonly DependencyProperty PressedBorderBrushProperty = DependencyProperty.RegisterAttached("PressedBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the pressed border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetPressedBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressedBorderBrushProperty);
        }

        /// <summary>
        /// Sets the pressed border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetPressedBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressedBorderBrushProperty, value);
        }


        /// <summary>
        /// The pressed foreground property
        /// </summary>
        public static readonly DependencyProperty PressedForegroundProperty = DependencyProperty.RegisterAttached("PressedForeground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the pressed foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetPressedForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PressedForegroundProperty);
        }

        /// <summary>
        /// Sets the pressed foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetPressedForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PressedForegroundProperty, value);
        }


        /// <summary>
        /// The focused background property
        /// </summary>
        public static readonly DependencyProperty FocusedBackgroundProperty = DependencyProperty.RegisterAttached("FocusedBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the focused background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetFocusedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(FocusedBackgroundProperty);
        }

        /// <summary>
        /// Sets the focused background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetFocusedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(FocusedBackgroundProperty, value);
        }

        /// <summary>
        /// The item border thickness property
        /// </summary>
        public static readonly DependencyProperty ItemBorderThicknessProperty = DependencyProperty.RegisterAttached("ItemBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness), FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets the item border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetItemBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ItemBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the item border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetItemBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ItemBorderThicknessProperty, value);
        }


        /// <summary>
        /// The selected background property
        /// </summary>
        public static readonly DependencyProperty SelectedBackgroundProperty = DependencyProperty.RegisterAttached("SelectedBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetSelectedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SelectedBackgroundProperty);
        }

        /// <summary>
        /// Sets the selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(SelectedBackgroundProperty, value);
        }


        /// <summary>
        /// The selected foreground property
        /// </summary>
        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.RegisterAttached("SelectedForeground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the selected foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetSelectedForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SelectedForegroundProperty);
        }

        /// <summary>
        /// Sets the selected foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(SelectedForegroundProperty, value);
        }


        /// <summary>
        /// The selected border brush property
        /// </summary>
        public static readonly DependencyProperty SelectedBorderBrushProperty = DependencyProperty.RegisterAttached("SelectedBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the selected border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetSelectedBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(SelectedBorderBrushProperty);
        }

        /// <summary>
        /// Sets the selected border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(SelectedBorderBrushProperty, value);
        }


        /// <summary>
        /// The selected border thickness property
        /// </summary>
        public static readonly DependencyProperty SelectedBorderThicknessProperty = DependencyProperty.RegisterAttached("SelectedBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the selected border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetSelectedBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(SelectedBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the selected border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSelectedBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(SelectedBorderThicknessProperty, value);
        }


        /// <summary>
        /// The image width property
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.RegisterAttached("ImageWidth", typeof(System.Double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the width of the image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static double GetImageWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageWidthProperty);
        }

        /// <summary>
        /// Sets the width of the image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageWidth(DependencyObject obj, double value)
        {
            obj.SetValue(ImageWidthProperty, value);
        }


        /// <summary>
        /// The image height property
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.RegisterAttached("ImageHeight", typeof(System.Double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the height of the image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static double GetImageHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageHeightProperty);
        }

        /// <summary>
        /// Sets the height of the image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageHeight(DependencyObject obj, double value)
        {
            obj.SetValue(ImageHeightProperty, value);
        }


        /// <summary>
        /// The image width state2 property
        /// </summary>
        public static readonly DependencyProperty ImageWidthState2Property = DependencyProperty.RegisterAttached("ImageWidthState2", typeof(System.Double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the width of the image state2.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetImageWidthState2(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageWidthState2Property);
        }

        /// <summary>
        /// Sets the width of the image state2.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageWidthState2(DependencyObject obj, double value)
        {
            obj.SetValue(ImageWidthState2Property, value);
        }


        /// <summary>
        /// The image height state2 property
        /// </summary>
        public static readonly DependencyProperty ImageHeightState2Property = DependencyProperty.RegisterAttached("ImageHeightState2", typeof(System.Double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the height of the image state2.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetImageHeightState2(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageHeightState2Property);
        }

        /// <summary>
        /// Sets the height of the image state2.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageHeightState2(DependencyObject obj, double value)
        {
            obj.SetValue(ImageHeightState2Property, value);
        }


        /// <summary>
        /// The normal state2 image property
        /// </summary>
        public static readonly DependencyProperty NormalState2ImageProperty = DependencyProperty.RegisterAttached("NormalState2Image", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the normal state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Media.ImageSource.</returns>
        public static ImageSource GetNormalState2Image(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(NormalState2ImageProperty);
        }

        /// <summary>
        /// Sets the normal state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetNormalState2Image(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(NormalState2ImageProperty, value);
        }


        /// <summary>
        /// The hover state2 image property
        /// </summary>
        public static readonly DependencyProperty HoverState2ImageProperty = DependencyProperty.RegisterAttached("HoverState2Image", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Media.ImageSource.</returns>
        public static ImageSource GetHoverState2Image(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(HoverState2ImageProperty);
        }

        /// <summary>
        /// Sets the hover state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverState2Image(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(HoverState2ImageProperty, value);
        }


        /// <summary>
        /// The disabled state2 image property
        /// </summary>
        public static readonly DependencyProperty DisabledState2ImageProperty = DependencyProperty.RegisterAttached("DisabledState2Image", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Media.ImageSource.</returns>
        public static ImageSource GetDisabledState2Image(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(DisabledState2ImageProperty);
        }

        /// <summary>
        /// Sets the disabled state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledState2Image(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(DisabledState2ImageProperty, value);
        }


        /// <summary>
        /// The pressed state2 image property
        /// </summary>
        public static readonly DependencyProperty PressedState2ImageProperty = DependencyProperty.RegisterAttached("PressedState2Image", typeof(ImageSource), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the pressed state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Media.ImageSource.</returns>
        public static ImageSource GetPressedState2Image(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(PressedState2ImageProperty);
        }

        /// <summary>
        /// Sets the pressed state2 image.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetPressedState2Image(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(PressedState2ImageProperty, value);
        }


        /// <summary>
        /// The header margin property
        /// </summary>
        public static readonly DependencyProperty HeaderMarginProperty = DependencyProperty.RegisterAttached("HeaderMargin", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the header margin.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetHeaderMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(HeaderMarginProperty);
        }

        /// <summary>
        /// Sets the header margin.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(HeaderMarginProperty, value);
        }


        /// <summary>
        /// The button width property
        /// </summary>
        public static readonly DependencyProperty ButtonWidthProperty = DependencyProperty.RegisterAttached("ButtonWidth", typeof(double), typeof(UXGHelper), new FrameworkPropertyMetadata());
        /// <summary>
        /// Gets the width of the button.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetButtonWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(ButtonWidthProperty);
        }

        /// <summary>
        /// Sets the width of the button.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetButtonWidth(DependencyObject obj, double value)
        {
            obj.SetValue(ButtonWidthProperty, value);
        }

        /// <summary>
        /// When set on a <c>TextBlock</c> or <c>Paragraph</c>, replaces its inlines with a required-field asterisk <c>Run</c> followed by the text.
        /// </summary>
        public static readonly DependencyProperty RequiredFieldTextProperty = DependencyProperty.RegisterAttached("RequiredFieldText", typeof(string), typeof(UXGHelper), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(RequiredFieldTextChanged)));
        /// <summary>
        /// Gets the required field text.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>System.String.</returns>
        public static string GetRequiredFieldText(DependencyObject obj)
        {
            return (string)obj.GetValue(RequiredFieldTextProperty);
        }

        /// <summary>
        /// Sets the required field text.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="value">The value.</param>
        public static void SetRequiredFieldText(DependencyObject obj, string value)
        {
            obj.SetValue(RequiredFieldTextProperty, value);
        }

        /// <summary>
        /// Requireds the field text changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void RequiredFieldTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            string str = e.NewValue as string;
            SetTextBlockRequiredFieldText(sender, str);
        }

        /// <summary>
        /// Sets the text block required field text.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="text">The text.</param>
        private static void SetTextBlockRequiredFieldText(DependencyObject sender, string text)
        {
            TextBlock tb = sender as TextBlock;
            InlineCollection list = tb?.Inlines;
            if (null == list) {
                list = (sender as Paragraph)?.Inlines;
            }
            if (null != list && text.HasValue()) {
                list.Clear();
                Run run = new Run();
                if (TryFindResource(sender, "RunRequiredFieldAsteriskStyle") is Style style) {
                    run.Style = style;
                    if (TryFindResource(sender, "WarningForegroundBrush") is Brush brush) {
                        run.Foreground = brush;
                    }
                }
                else {
                    run.SetResourceReference(FrameworkElement.StyleProperty, "RunRequiredFieldAsteriskStyle");
                }
                list.Add(run);
                list.Add(new Run(text));
            }
        }

        /// <summary>
        /// Looks up a resource from a framework element or framework content element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="key">The resource key.</param>
        /// <returns>The resource, or null when not found.</returns>
        private static object TryFindResource(DependencyObject element, object key)
        {
            if (element is FrameworkElement frameworkElement) {
                return frameworkElement.TryFindResource(key);
            }
            return (element as FrameworkContentElement)?.TryFindResource(key);
        }

        /// <summary>
        /// The hover selected background property
        /// </summary>
        public static readonly DependencyProperty HoverSelectedBackgroundProperty = DependencyProperty.RegisterAttached("HoverSelectedBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverSelectedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverSelectedBackgroundProperty);
        }

        /// <summary>
        /// Sets the hover selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverSelectedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverSelectedBackgroundProperty, value);
        }


        /// <summary>
        /// The hover selected foreground property
        /// </summary>
        public static readonly DependencyProperty HoverSelectedForegroundProperty = DependencyProperty.RegisterAttached("HoverSelectedForeground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover selected foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverSelectedForeground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverSelectedForegroundProperty);
        }

        /// <summary>
        /// Sets the hover selected foreground.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverSelectedForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverSelectedForegroundProperty, value);
        }


        /// <summary>
        /// The hover selected border brush property
        /// </summary>
        public static readonly DependencyProperty HoverSelectedBorderBrushProperty = DependencyProperty.RegisterAttached("HoverSelectedBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the hover selected border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetHoverSelectedBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HoverSelectedBorderBrushProperty);
        }

        /// <summary>
        /// Sets the hover selected border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHoverSelectedBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(HoverSelectedBorderBrushProperty, value);
        }

        /// <summary>
        /// The disabled selected background property
        /// </summary>
        public static readonly DependencyProperty DisabledSelectedBackgroundProperty = DependencyProperty.RegisterAttached("DisabledSelectedBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the disabled selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetDisabledSelectedBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(DisabledSelectedBackgroundProperty);
        }

        /// <summary>
        /// Sets the disabled selected background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisabledSelectedBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(DisabledSelectedBackgroundProperty, value);
        }


        /// <summary>
        /// The inner background property
        /// </summary>
        public static readonly DependencyProperty InnerBackgroundProperty = DependencyProperty.RegisterAttached("InnerBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the inner background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetInnerBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(InnerBackgroundProperty);
        }

        /// <summary>
        /// Sets the inner background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetInnerBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(InnerBackgroundProperty, value);
        }

        /// <summary>
        /// The image name prefix property
        /// </summary>
        public static readonly DependencyProperty ImageNamePrefixProperty = DependencyProperty.RegisterAttached("ImageNamePrefix", typeof(string), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the image name prefix.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static string GetImageNamePrefix(DependencyObject obj)
        {
            return (string)obj.GetValue(ImageNamePrefixProperty);
        }

        /// <summary>
        /// Sets the image name prefix.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageNamePrefix(DependencyObject obj, string value)
        {
            obj.SetValue(ImageNamePrefixProperty, value);
        }


        /// <summary>
        /// The inner border brush property
        /// </summary>
        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.RegisterAttached("InnerBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the inner border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static Brush GetInnerBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(InnerBorderBrushProperty);
        }

        /// <summary>
        /// Sets the inner border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetInnerBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(InnerBorderBrushProperty, value);
        }


        /// <summary>
        /// The inner border thickness property
        /// </summary>
        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.RegisterAttached("InnerBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the inner border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetInnerBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(InnerBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the inner border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetInnerBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(InnerBorderThicknessProperty, value);
        }


        /// <summary>
        /// The row details template property
        /// </summary>
        public static readonly DependencyProperty RowDetailsTemplateProperty = DependencyProperty.RegisterAttached("RowDetailsTemplate", typeof(System.Windows.DataTemplate), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the row details template.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.DataTemplate.</returns>
        public static System.Windows.DataTemplate GetRowDetailsTemplate(DependencyObject obj)
        {
            return (System.Windows.DataTemplate)obj.GetValue(RowDetailsTemplateProperty);
        }

        /// <summary>
        /// Sets the row details template.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetRowDetailsTemplate(DependencyObject obj, System.Windows.DataTemplate value)
        {
            obj.SetValue(RowDetailsTemplateProperty, value);
        }



        // Using a DependencyProperty as the backing store for RowHeight.  This enables animation, styling, binding, etc...
        /// <summary>
        /// The row height property
        /// </summary>
        public static readonly DependencyProperty RowHeightProperty = DependencyProperty.RegisterAttached("RowHeight", typeof(double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the height of the row.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetRowHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(RowHeightProperty);
        }

        /// <summary>
        /// Sets the height of the row.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetRowHeight(DependencyObject obj, double value)
        {
            obj.SetValue(RowHeightProperty, value);
        }


        /// <summary>
        /// The is active property
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.RegisterAttached("IsActive", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is active.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetIsActive(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsActiveProperty);
        }

        /// <summary>
        /// Sets the is active.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsActive(DependencyObject obj, bool value)
        {
            obj.SetValue(IsActiveProperty, value);
        }


        /// <summary>
        /// The sort direction property
        /// </summary>
        public static readonly DependencyProperty SortDirectionProperty = DependencyProperty.RegisterAttached("SortDirection", typeof(ListSortDirection?), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the sort direction.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Nullable&lt;ListSortDirection&gt;.</returns>
        public static ListSortDirection? GetSortDirection(DependencyObject obj)
        {
            return (ListSortDirection?)obj.GetValue(SortDirectionProperty);
        }

        /// <summary>
        /// Sets the sort direction.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSortDirection(DependencyObject obj, ListSortDirection? value)
        {
            obj.SetValue(SortDirectionProperty, value);
        }


        /// <summary>
        /// The is sortable property
        /// </summary>
        public static readonly DependencyProperty IsSortableProperty = DependencyProperty.RegisterAttached("IsSortable", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is sortable.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetIsSortable(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSortableProperty);
        }

        /// <summary>
        /// Sets the is sortable.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsSortable(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSortableProperty, value);
        }


        /// <summary>
        /// The wrap text property
        /// </summary>
        public static readonly DependencyProperty WrapTextProperty = DependencyProperty.RegisterAttached("WrapText", typeof(bool?), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the wrap text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Nullable&lt;System.Boolean&gt;.</returns>
        public static bool? GetWrapText(DependencyObject obj)
        {
            return (bool?)obj.GetValue(WrapTextProperty);
        }

        /// <summary>
        /// Sets the wrap text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetWrapText(DependencyObject obj, bool? value)
        {
            obj.SetValue(WrapTextProperty, value);
        }


        /// <summary>
        /// The automatic tool tip property
        /// </summary>
        public static readonly DependencyProperty AutoToolTipProperty = DependencyProperty.RegisterAttached("AutoToolTip", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the automatic tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetAutoToolTip(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoToolTipProperty);
        }

        /// <summary>
        /// Sets the automatic tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetAutoToolTip(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoToolTipProperty, value);
        }


        /// <summary>
        /// The is selected property
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is selected.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetIsSelected(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsSelectedProperty);
        }

        /// <summary>
        /// Sets the is selected.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsSelected(DependencyObject obj, bool value)
        {
            obj.SetValue(IsSelectedProperty, value);
        }


        /// <summary>
        /// The header border brush property
        /// </summary>
        public static readonly DependencyProperty HeaderBorderBrushProperty = DependencyProperty.RegisterAttached("HeaderBorderBrush", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the header border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Brush.</returns>
        public static Brush GetHeaderBorderBrush(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HeaderBorderBrushProperty);
        }

        /// <summary>
        /// Sets the header border brush.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(HeaderBorderBrushProperty, value);
        }

        /// <summary>
        /// The header border thickness property
        /// </summary>
        public static readonly DependencyProperty HeaderBorderThicknessProperty = DependencyProperty.RegisterAttached("HeaderBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the header border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetHeaderBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(HeaderBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the header border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(HeaderBorderThicknessProperty, value);
        }

        /// <summary>
        /// The is expanded header border thickness property
        /// </summary>
        public static readonly DependencyProperty IsExpandedHeaderBorderThicknessProperty = DependencyProperty.RegisterAttached("IsExpandedHeaderBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the is expanded header border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetIsExpandedHeaderBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(IsExpandedHeaderBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the is expanded header border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsExpandedHeaderBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(IsExpandedHeaderBorderThicknessProperty, value);
        }


        /// <summary>
        /// The header background property
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.RegisterAttached("HeaderBackground", typeof(Brush), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the header background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Brush.</returns>
        public static Brush GetHeaderBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(HeaderBackgroundProperty);
        }

        /// <summary>
        /// Sets the header background.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(HeaderBackgroundProperty, value);
        }



        /// <summary>
        /// The header width property
        /// </summary>
        public static readonly DependencyProperty HeaderWidthProperty = DependencyProperty.RegisterAttached("HeaderWidth", typeof(double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the width of the header.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetHeaderWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(HeaderWidthProperty);
        }

        /// <summary>
        /// Sets the width of the header.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderWidth(DependencyObject obj, double value)
        {
            obj.SetValue(HeaderWidthProperty, value);
        }


        /// <summary>
        /// The hide first item property
        /// </summary>
        public static readonly DependencyProperty HideFirstItemProperty = DependencyProperty.RegisterAttached("HideFirstItem", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the hide first item.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetHideFirstItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(HideFirstItemProperty);
        }

        /// <summary>
        /// Sets the hide first item.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHideFirstItem(DependencyObject obj, bool value)
        {
            obj.SetValue(HideFirstItemProperty, value);
        }


        /// <summary>
        /// The show arrow property
        /// </summary>
        public static readonly DependencyProperty ShowArrowProperty = DependencyProperty.RegisterAttached("ShowArrow", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets the show arrow.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetShowArrow(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowArrowProperty);
        }

        /// <summary>
        /// Sets the show arrow.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetShowArrow(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowArrowProperty, value);
        }


        /// <summary>
        /// The watermark text block style property
        /// </summary>
        public static readonly DependencyProperty WatermarkTextBlockStyleProperty = DependencyProperty.RegisterAttached("WatermarkTextBlockStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the watermark text block style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetWatermarkTextBlockStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(WatermarkTextBlockStyleProperty);
        }

        /// <summary>
        /// Sets the watermark text block style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetWatermarkTextBlockStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(WatermarkTextBlockStyleProperty, value);
        }


        /// <summary>
        /// The scroll bar repeat button style property
        /// </summary>
        public static readonly DependencyProperty ScrollBarRepeatButtonStyleProperty = DependencyProperty.RegisterAttached("ScrollBarRepeatButtonStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the scroll bar repeat button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetScrollBarRepeatButtonStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ScrollBarRepeatButtonStyleProperty);
        }

        /// <summary>
        /// Sets the scroll bar repeat button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetScrollBarRepeatButtonStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ScrollBarRepeatButtonStyleProperty, value);
        }


        /// <summary>
        /// The scroll bar thumb style property
        /// </summary>
        public static readonly DependencyProperty ScrollBarThumbStyleProperty = DependencyProperty.RegisterAttached("ScrollBarThumbStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the scroll bar thumb style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetScrollBarThumbStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ScrollBarThumbStyleProperty);
        }

        /// <summary>
        /// Sets the scroll bar thumb style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetScrollBarThumbStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ScrollBarThumbStyleProperty, value);
        }


        /// <summary>
        /// The scroll bar page button style property
        /// </summary>
        public static readonly DependencyProperty ScrollBarPageButtonStyleProperty = DependencyProperty.RegisterAttached("ScrollBarPageButtonStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the scroll bar page button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetScrollBarPageButtonStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ScrollBarPageButtonStyleProperty);
        }

        /// <summary>
        /// Sets the scroll bar page button style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetScrollBarPageButtonStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ScrollBarPageButtonStyleProperty, value);
        }


        /// <summary>
        /// The scroll viewer style property
        /// </summary>
        public static readonly DependencyProperty ScrollViewerStyleProperty = DependencyProperty.RegisterAttached("ScrollViewerStyle", typeof(Style), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the scroll viewer style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Style.</returns>
        public static Style GetScrollViewerStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(ScrollViewerStyleProperty);
        }

        /// <summary>
        /// Sets the scroll viewer style.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetScrollViewerStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(ScrollViewerStyleProperty, value);
        }


        /// <summary>
        /// The disable drag helper property
        /// </summary>
        public static readonly DependencyProperty DisableDragHelperProperty = DependencyProperty.RegisterAttached("DisableDragHelper", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets the disable drag helper.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetDisableDragHelper(UIElement obj)
        {
            return (bool)obj.GetValue(DisableDragHelperProperty);
        }

        /// <summary>
        /// Sets the disable drag helper.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetDisableDragHelper(UIElement obj, bool value)
        {
            obj.SetValue(DisableDragHelperProperty, value);
        }


        /// <summary>
        /// The is mouse down property
        /// </summary>
        public static readonly DependencyProperty IsMouseDownProperty = DependencyProperty.RegisterAttached("IsMouseDown", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is mouse down.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetIsMouseDown(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMouseDownProperty);
        }

        /// <summary>
        /// Sets the is mouse down.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsMouseDown(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMouseDownProperty, value);
        }

        /// <summary>
        /// The tool tip property
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(Object), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Object.</returns>
        public static object GetToolTip(DependencyObject obj)
        {
            return obj.GetValue(ToolTipProperty);
        }

        /// <summary>
        /// Sets the tool tip.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetToolTip(DependencyObject obj, object value)
        {
            obj.SetValue(ToolTipProperty, value);
        }


        /// <summary>
        /// The vertical scroll bar border thickness property
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarBorderThicknessProperty = DependencyProperty.RegisterAttached("VerticalScrollBarBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the vertical scroll bar border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetVerticalScrollBarBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(VerticalScrollBarBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the vertical scroll bar border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetVerticalScrollBarBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(VerticalScrollBarBorderThicknessProperty, value);
        }

        /// <summary>
        /// The horizontal scroll bar border thickness property
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarBorderThicknessProperty = DependencyProperty.RegisterAttached("HorizontalScrollBarBorderThickness", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the horizontal scroll bar border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetHorizontalScrollBarBorderThickness(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(HorizontalScrollBarBorderThicknessProperty);
        }

        /// <summary>
        /// Sets the horizontal scroll bar border thickness.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHorizontalScrollBarBorderThickness(DependencyObject obj, Thickness value)
        {
            obj.SetValue(HorizontalScrollBarBorderThicknessProperty, value);
        }


        /// <summary>
        /// The vertical scroll bar width property
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarWidthProperty = DependencyProperty.RegisterAttached("VerticalScrollBarWidth", typeof(double), typeof(UXGHelper), new FrameworkPropertyMetadata(10D));
        /// <summary>
        /// Gets the width of the vertical scroll bar.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetVerticalScrollBarWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(VerticalScrollBarWidthProperty);
        }

        /// <summary>
        /// Sets the width of the vertical scroll bar.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetVerticalScrollBarWidth(DependencyObject obj, double value)
        {
            obj.SetValue(VerticalScrollBarWidthProperty, value);
        }

        /// <summary>
        /// Calendars the day button visibility property changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void CalendarDayButtonVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CalendarDayButton btn = d as CalendarDayButton;
            if (btn is not null) {
                Visibility val = (Visibility)e.NewValue;
                if (val != Visibility.Visible) {
                    btn.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// The calendar day button visibility property
        /// </summary>
        public static readonly DependencyProperty CalendarDayButtonVisibilityProperty = DependencyProperty.RegisterAttached("CalendarDayButtonVisibility", typeof(Visibility), typeof(UXGHelper), new FrameworkPropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(CalendarDayButtonVisibilityPropertyChanged)));
        /// <summary>
        /// Gets the calendar day button visibility.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Visibility.</returns>
        public static Visibility GetCalendarDayButtonVisibility(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(CalendarDayButtonVisibilityProperty);
        }

        /// <summary>
        /// Sets the calendar day button visibility.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetCalendarDayButtonVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(CalendarDayButtonVisibilityProperty, value);
        }

        /// <summary>
        /// Dependency Property to allow copying text from a sender
        /// </summary>
        public static readonly DependencyProperty CopyableTextProperty = DependencyProperty.RegisterAttached("CopyableText", typeof(object), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the copyable text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Object.</returns>
        public static object GetCopyableText(DependencyObject obj)
        {
            if (obj is null) {
                return null;
            }
            return obj.GetValue(CopyableTextProperty) ?? null;
        }

        /// <summary>
        /// Sets the copyable text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetCopyableText(DependencyObject obj, object value)
        {
            obj.SetValue(CopyableTextProperty, value);
        }

        /// <summary>
        /// The image parent width property
        /// </summary>
        public static readonly DependencyProperty ImageParentWidthProperty = DependencyProperty.RegisterAttached("ImageParentWidth", typeof(double), typeof(UXGHelper), new FrameworkPropertyMetadata(0D));
        /// <summary>
        /// Gets the width of the image parent.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Double.</returns>
        public static double GetImageParentWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageParentWidthProperty);
        }

        /// <summary>
        /// Sets the width of the image parent.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetImageParentWidth(DependencyObject obj, double value)
        {
            obj.SetValue(ImageParentWidthProperty, value);
        }

        /// <summary>
        /// The content margin property
        /// </summary>
        public static readonly DependencyProperty ContentMarginProperty = DependencyProperty.RegisterAttached("ContentMargin", typeof(Thickness), typeof(UXGHelper), new FrameworkPropertyMetadata(default(Thickness)));
        /// <summary>
        /// Gets the content margin.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.Thickness.</returns>
        public static Thickness GetContentMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ContentMarginProperty);
        }

        /// <summary>
        /// Sets the content margin.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetContentMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ContentMarginProperty, value);
        }


        /// <summary>
        /// The single click launch property
        /// </summary>
        public static readonly DependencyProperty SingleClickLaunchProperty = DependencyProperty.RegisterAttached("SingleClickLaunch", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// Gets the single click launch.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetSingleClickLaunch(DependencyObject obj)
        {
            return (bool)obj.GetValue(SingleClickLaunchProperty);
        }

        /// <summary>
        /// Sets the single click launch.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetSingleClickLaunch(DependencyObject obj, bool value)
        {
            obj.SetValue(SingleClickLaunchProperty, value);
        }


        /// <summary>
        /// The hide header resize gripper property
        /// </summary>
        public static readonly DependencyProperty HideHeaderResizeGripperProperty = DependencyProperty.RegisterAttached("HideHeaderResizeGripper", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the hide header resize gripper.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetHideHeaderResizeGripper(DependencyObject obj)
        {
            return (bool)obj.GetValue(HideHeaderResizeGripperProperty);
        }

        /// <summary>
        /// Sets the hide header resize gripper.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHideHeaderResizeGripper(DependencyObject obj, bool value)
        {
            obj.SetValue(HideHeaderResizeGripperProperty, value);
        }

        /// <summary>
        /// The automatic scroll to item property
        /// </summary>
        public static readonly DependencyProperty AutoScrollToItemProperty = DependencyProperty.RegisterAttached("AutoScrollToItem", typeof(object), typeof(UXGHelper), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(AutoScrollToItemChanged)));
        /// <summary>
        /// Gets the automatic scroll to item.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>Object.</returns>
        public static object GetAutoScrollToItem(DependencyObject obj)
        {
            return obj.GetValue(AutoScrollToItemProperty);
        }

        /// <summary>
        /// Sets the automatic scroll to item.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetAutoScrollToItem(DependencyObject obj, object value)
        {
            obj.SetValue(AutoScrollToItemProperty, value);
        }

        /// <summary>
        /// Automatics the scroll to item changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArg">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void AutoScrollToItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArg)
        {
            if (eventArg.NewValue != null)
            {
                if (sender is ListBox)
                {
                    (sender as ListBox).ScrollIntoView(eventArg.NewValue);
                    return;
                }
                else if (sender is DataGrid)
                {
                    (sender as DataGrid).ScrollIntoView(eventArg.NewValue);
                    return;
                }
                ItemsControl items = sender as ItemsControl;
                if (items is not null)
                {
                    if (items.Items.Count == 0) {
                        return;
                    }
                    int indx = items.Items.IndexOf(eventArg.NewValue);
                    if (indx < 0 || indx >= items.Items.Count)
                    {
                        return;
                    }
                    FrameworkElement container = items.ItemContainerGenerator.ContainerFromItem(eventArg.NewValue) as FrameworkElement;
                    if (container is not null)
                    {
                        container.BringIntoView();
                    }
                }
            }
        }

        /// <summary>
        /// The is highlighted property
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.RegisterAttached("IsHighlighted", typeof(bool), typeof(UXGHelper), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Gets the is highlighted.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetIsHighlighted(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsHighlightedProperty);
        }

        /// <summary>
        /// Sets the is highlighted.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetIsHighlighted(DependencyObject obj, bool value)
        {
            obj.SetValue(IsHighlightedProperty, value);
        }


        /// <summary>
        /// The header template selector property
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateSelectorProperty = DependencyProperty.RegisterAttached("HeaderTemplateSelector", typeof(DataTemplateSelector), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the header template selector.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Windows.DataTemplateSelector.</returns>
        public static DataTemplateSelector GetHeaderTemplateSelector(DependencyObject obj)
        {
            return (DataTemplateSelector)obj.GetValue(HeaderTemplateSelectorProperty);
        }

        /// <summary>
        /// Sets the header template selector.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderTemplateSelector(DependencyObject obj, DataTemplateSelector value)
        {
            obj.SetValue(HeaderTemplateSelectorProperty, value);
        }


        /// <summary>
        /// The highlight text property
        /// </summary>
        public static readonly DependencyProperty HighlightTextProperty = DependencyProperty.RegisterAttached("HighlightText", typeof(string), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the highlight text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.String.</returns>
        public static string GetHighlightText(DependencyObject obj)
        {
            return (string)obj.GetValue(HighlightTextProperty);
        }

        /// <summary>
        /// Sets the highlight text.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHighlightText(DependencyObject obj, string value)
        {
            obj.SetValue(HighlightTextProperty, value);
        }


        /// <summary>
        /// The header right content property
        /// </summary>
        public static readonly DependencyProperty HeaderRightContentProperty = DependencyProperty.RegisterAttached("HeaderRightContent", typeof(object), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the header right content.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Object.</returns>
        public static object GetHeaderRightContent(DependencyObject obj)
        {
            return obj.GetValue(HeaderRightContentProperty);
        }

        /// <summary>
        /// Sets the header right content.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetHeaderRightContent(DependencyObject obj, object value)
        {
            obj.SetValue(HeaderRightContentProperty, value);
        }


        /// <summary>
        /// The frozen top row content property
        /// </summary>
        public static readonly DependencyProperty FrozenTopRowContentProperty = DependencyProperty.RegisterAttached("FrozenTopRowContent", typeof(object), typeof(UXGHelper), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Gets the frozen top row content.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Object.</returns>
        public static object GetFrozenTopRowContent(DependencyObject obj)
        {
            return obj.GetValue(FrozenTopRowContentProperty);
        }

        /// <summary>
        /// Sets the frozen top row content.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="value">The value.</param>
        public static void SetFrozenTopRowContent(DependencyObject obj, object value)
        {
            obj.SetValue(FrozenTopRowContentProperty, value);
        }


        public static readonly DependencyProperty HideProperty = 
            DependencyProperty.RegisterAttached("Hide", typeof(bool), typeof(UXGHelper), new PropertyMetadata(false));

        /// <summary>
        /// Gets the hide flag.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>System.Boolean.</returns>
        public static bool GetHide(DependencyObject obj)
        {
            return (bool)obj.GetValue(HideProperty);
        }

        public static void SetHide(DependencyObject obj, bool value)
        {
            obj.SetValue(HideProperty, value);
        }


        /// <summary>
        /// The theme colors class
        /// </summary>
        public static class Colors
        {
            /// <summary>
            /// Gets the theme's active color.
            /// </summary>
            /// <value>The active a color.</value>
            public static Color ActiveAColor
            {
                get
                {
                    return (Color)Application.Current.FindResource("ColorActiveA");
                }
            }
            /// <summary>
            /// Gets the color mode1 a.
            /// </summary>
            /// <value>The color mode1 a.</value>
            public static Color Mode1AColor
            {
                get
                {
                    return (Color)Application.Current.FindResource("ColorMode1A");
                }
            }
        }
        /// <summary>
        /// The theme brushes class
        /// </summary>
        public static class Brushes
        {
            /// <summary>
            /// Gets the active a.
            /// </summary>
            /// <value>The active a.</value>
            public static Brush ActiveA
            {
                get
                {
                    return (Brush)Application.Current.FindResource("ColorActiveABrush");
                }
            }
            /// <summary>
            /// Gets a.
            /// </summary>
            /// <value>a.</value>
            public static Brush A
            {
                get
                {
                    return (Brush)Application.Current.FindResource("ColorABrush");
                }
            }
            /// <summary>
            /// Gets the d0.
            /// </summary>
            /// <value>The d0.</value>
            public static Brush D0
            {
                get
                {
                    return (Brush)Application.Current.FindResource("ColorD0Brush");
                }
            }
            /// <summary>
            /// Gets the alert a.
            /// </summary>
            /// <value>The alert a.</value>
            public static Brush AlertA
            {
                get
                {
                    return (Brush)Application.Current.FindResource("ColorAlertABrush");
                }
            }
        }
    }
}
