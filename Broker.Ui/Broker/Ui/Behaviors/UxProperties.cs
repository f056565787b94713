/*
 * Attached properties for XAML. AutoTooltip on a TextBlock sets its tooltip to the full text
 * whenever trimming cuts it, rechecked on each size change. ChangedCmd on a TextBox pushes the
 * Text binding to its source and runs the command on every text change. Both keep Loaded and
 * Unloaded handlers, so the size or text handler is dropped when the element unloads and restored
 * when it loads again. RuleParamName and RuleSubTypeName only store strings; nothing here reacts
 * to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using Broker.Common.Extensions;

namespace Broker.Ui.Behaviors;

internal static class UxProperties
{
    /// <summary>
    /// Defaults to false; on anything other than a TextBlock, setting it has no effect.
    /// </summary>
    public static readonly DependencyProperty AutoTooltipProperty =
        DependencyProperty.RegisterAttached("AutoTooltip", typeof(bool), typeof(UxProperties),
                                            new PropertyMetadata(false, OnAutoTooltipPropertyChanged));

    /// <summary>
    /// Only a TextBox reacts to this property; on other elements it is just stored.
    /// </summary>
    public static readonly DependencyProperty ChangedCmdProperty =
        DependencyProperty.RegisterAttached("ChangedCmd", typeof(ICommand), typeof(UxProperties),
                                            new PropertyMetadata(null, OnChangedCmdPropertyChanged));

    #region Automatic Tooltip Support

    public static bool GetAutoTooltip(DependencyObject obj) => (bool)obj.GetValue(AutoTooltipProperty);

    public static void SetAutoTooltip(DependencyObject obj, bool value) =>
        obj.SetValue(AutoTooltipProperty, value);

    public static readonly DependencyProperty RuleParamNameProperty =
        DependencyProperty.RegisterAttached("RuleParamName", typeof(string), typeof(UxProperties),
                                            new PropertyMetadata(null));

    public static readonly DependencyProperty RuleSubTypeNameProperty =
        DependencyProperty.RegisterAttached("RuleSubTypeName", typeof(string), typeof(UxProperties),
                                            new PropertyMetadata(null));

    private static void OnAutoTooltipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        switch (d)
        {
            // Handlers are always removed first, so setting true twice still attaches each handler
            // once, and setting false leaves them removed.
            case TextBlock textBlock
                when e.NewValue is bool pressEnterExits:
                Unsubscribe(textBlock);
                if (pressEnterExits)
                {
                    Subscribe(textBlock);
                }

                break;
        }
    }

    /// <summary>
    /// Only SizeChanged is dropped; Loaded stays attached so the next load subscribes again.
    /// </summary>
    private static void OnTextBlockUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is TextBlock textBlock)
        {
            textBlock.SizeChanged -= OnTextBlockSizeChanged;
        }
    }

    /// <summary>
    /// Removing before adding keeps exactly one of each handler, since removing a handler that is
    /// not attached does nothing.
    /// </summary>
    private static void OnTextBlockLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is TextBlock textBlock)
        {
            Unsubscribe(textBlock);
            Subscribe(textBlock);
        }
    }

    private static void Subscribe(TextBlock textBlock)
    {
        textBlock.Loaded += OnTextBlockLoaded;
        textBlock.Unloaded += OnTextBlockUnloaded;
        textBlock.SizeChanged += OnTextBlockSizeChanged;
    }

    private static void Unsubscribe(TextBlock textBlock)
    {
        textBlock.Loaded -= OnTextBlockLoaded;
        textBlock.Unloaded -= OnTextBlockUnloaded;
        textBlock.SizeChanged -= OnTextBlockSizeChanged;
    }

    private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e) =>
        TriggerTextRecalculation(sender);

    /// <summary>
    /// Skips non-TextBlock senders. With no trimming the tooltip is cleared, since no text is ever
    /// trimmed.
    /// </summary>
    private static void TriggerTextRecalculation(object sender)
    {
        TextBlock textBlock = sender as TextBlock;
        if (!textBlock.IsValid())
        {
            return;
        }

        if (textBlock.TextTrimming == TextTrimming.None)
        {
            textBlock.ToolTip = null;
            return;
        }

        // Invoke blocks until the measurement has run, so its result is ready for the tooltip.
        bool isTextTrimmed = textBlock.Dispatcher.Invoke(() => CalculateIsTextTrimmed(textBlock),
                                                         System.Windows.Threading.DispatcherPriority.DataBind);

        textBlock.ToolTip = isTextTrimmed ? textBlock.Text : null;
    }

    private static bool CalculateIsTextTrimmed(TextBlock textBlock)
    {
        // Before arrange, the actual sizes are not final, so the text counts as untrimmed and the
        // tooltip is cleared.
        if (!textBlock.IsArrangeValid)
        {
            return false;
        }

        Typeface typeface = new(textBlock.FontFamily,
                                textBlock.FontStyle,
                                textBlock.FontWeight,
                                textBlock.FontStretch);

        // Lays the text out at the block's actual width with its font, culture and DPI, so
        // wrapping matches what is shown.
        FormattedText formattedText = new(textBlock.Text,
                                          System.Threading.Thread.CurrentThread.CurrentCulture,
                                          textBlock.FlowDirection,
                                          typeface,
                                          textBlock.FontSize,
                                          textBlock.Foreground,
                                          VisualTreeHelper.GetDpi(textBlock).PixelsPerDip)
        {
            MaxTextWidth = textBlock.ActualWidth,
        };

        // The text counts as trimmed when its wrapped height exceeds the block, or when its widest
        // unbreakable word is wider than the block. For example, 40 px of wrapped text in a 20
        // px-high block is trimmed.
        return formattedText.Height > textBlock.ActualHeight || formattedText.MinWidth > formattedText.MaxTextWidth;
    }

    #endregion

    #region TextBox Changed Command Support

    public static ICommand GetChangedCmd(DependencyObject obj) => (ICommand)obj.GetValue(ChangedCmdProperty);

    public static void SetChangedCmd(DependencyObject obj, ICommand value) => obj.SetValue(ChangedCmdProperty, value);

    /// <summary>
    /// A null or invalid command only unsubscribes; a new valid command subscribes once.
    /// </summary>
    private static void OnChangedCmdPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is TextBox textBox)
        {
            Unsubscribe(textBox);
            if (e.NewValue.IsValid())
            {
                Subscribe(textBox);
            }
        }
    }

    /// <summary>
    /// Only TextChanged is dropped; Loaded stays attached so reloading restores it.
    /// </summary>
    private static void TextBoxUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            textBox.TextChanged -= TextBoxTextChanged;
        }
    }

    private static void TextBoxLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            Unsubscribe(textBox);
            Subscribe(textBox);
        }
    }

    private static void Subscribe(TextBox textBox)
    {
        textBox.TextChanged += TextBoxTextChanged;
        textBox.Loaded += TextBoxLoaded;
        textBox.Unloaded += TextBoxUnloaded;
    }

    private static void Unsubscribe(TextBox textBox)
    {
        textBox.TextChanged -= TextBoxTextChanged;
        textBox.Loaded -= TextBoxLoaded;
        textBox.Unloaded -= TextBoxUnloaded;
    }

    /// <summary>
    /// The text is first pushed to the bound source, even when the binding would wait for lost
    /// focus, so the view model already holds the new value. The command then gets the text as its
    /// parameter.
    /// </summary>
    private static void TextBoxTextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            BindingExpression bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression.IsValid())
            {
                bindingExpression.UpdateSource();
            }

            ICommand command = GetChangedCmd(textBox);
            if (command.IsValid())
            {
                command.ExecuteIfCan(textBox.Text);
            }
        }
    }

    /// <summary>
    /// Like RuleSubTypeName, this property has no change callback and only carries a string.
    /// </summary>
    public static string GetRuleParamName(DependencyObject obj) => (string)obj.GetValue(RuleParamNameProperty);

    public static void SetRuleParamName(DependencyObject obj, string value) =>
        obj.SetValue(RuleParamNameProperty, value);

    public static string GetRuleSubTypeName(DependencyObject obj) => (string)obj.GetValue(RuleSubTypeNameProperty);

    public static void SetRuleSubTypeName(DependencyObject obj, string value) =>
        obj.SetValue(RuleSubTypeNameProperty, value);

    #endregion
}
