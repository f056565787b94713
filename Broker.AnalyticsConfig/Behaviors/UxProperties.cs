/*
 * Attached properties for WPF elements. AutoTooltip watches a TextBlock's size and sets its
 * tooltip to the full text whenever the text no longer fits. ChangedCmd makes a TextBox push its
 * Text binding on every change and then run a command with the new text. The four rule-parameter
 * properties only store values. AutoTooltip and ChangedCmd share one lifecycle: a property change
 * unsubscribes and then subscribes the static handlers, Unloaded detaches them and arms a one-shot
 * Loaded handler, and that handler re-subscribes only if the property is still set when the
 * element comes back.
 */
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Behaviors
{
    static class UxProperties
    {

        #region AutoTooltip

        /// <summary>
        /// Defaults to false; setting it on anything other than a TextBlock stores the value with
        /// no effect, because the callback ignores other types.
        /// </summary>
        public static readonly DependencyProperty AutoTooltipProperty =
            DependencyProperty.RegisterAttached("AutoTooltip", typeof(bool),
                typeof(UxProperties), new PropertyMetadata(defaultValue: false,
                    propertyChangedCallback: OnAutoTooltipPropertyChanged));

        public static bool GetAutoTooltip(DependencyObject obj) => (bool)obj.GetValue(AutoTooltipProperty);

        public static void SetAutoTooltip(DependencyObject obj, bool value) => obj.SetValue(AutoTooltipProperty, value);

        /// <summary>
        /// Reacts only to a bool new value on a TextBlock. Unsubscribing first means setting true
        /// twice leaves one set of handlers, and setting false leaves none.
        /// </summary>
        private static void OnAutoTooltipPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBlock textBlock)
            {
                if (e.NewValue is bool autoToolTip)
                {
                    Unsubscribe(textBlock);
                    if (autoToolTip)
                    {
                        Subscribe(textBlock);
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are dropped while the element is out of the tree; Loaded is removed before it
        /// is added, so repeated unloads never stack more than one Loaded handler.
        /// </summary>
        static void OnTextBlockUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                Unsubscribe(textBlock);
                textBlock.Loaded -= OnTextBlockLoaded;
                textBlock.Loaded += OnTextBlockLoaded;
            }
        }

        /// <summary>
        /// One-shot: it removes itself and then reads the property again, so a value changed to
        /// false while unloaded is honoured on return.
        /// </summary>
        static void OnTextBlockLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBlock textBlock)
            {
                textBlock.Loaded -= OnTextBlockLoaded;
                Unsubscribe(textBlock);
                if (GetAutoTooltip(textBlock))
                {
                    Subscribe(textBlock);
                }
            }
        }

        /// <summary>
        /// The tooltip is recomputed on size changes only; hooking Unloaded here makes detaching
        /// follow automatically.
        /// </summary>
        static void Subscribe(TextBlock textBlock)
        {
            textBlock.Unloaded += OnTextBlockUnloaded;
            textBlock.SizeChanged += OnTextBlockSizeChanged;
        }

        static void Unsubscribe(TextBlock textBlock)
        {
            textBlock.Unloaded -= OnTextBlockUnloaded;
            textBlock.SizeChanged -= OnTextBlockSizeChanged;
        }

        private static void OnTextBlockSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TriggerTextRecalculation(sender);
        }

        /// <summary>
        /// With TextTrimming set to None no ellipsis can appear, so any tooltip is removed without
        /// measuring.
        /// </summary>
        static void TriggerTextRecalculation(object sender)
        {
            if (sender is not TextBlock textBlock || !textBlock.IsValid())
            {
                return;
            }

            // Removes the tool-tip when the text block is not trimmed
            if (textBlock.TextTrimming == TextTrimming.None)
            {
                textBlock.ToolTip = null;
                return;
            }

            // Runs the measurement through the dispatcher at DataBind priority and waits for its
            // bool; the tooltip then holds the Text string as it stood at that moment, or null.
            var isTrimmed = textBlock.Dispatcher.Invoke(() => CalculateIsTextTrimmed(textBlock), DispatcherPriority.DataBind);

            // If the text is trimmed, set the tool-tip to show the full text.
            textBlock.ToolTip = isTrimmed ? textBlock.Text : null;
        }

        /// <summary>
        /// This function determines if the specified <see cref="TextBlock"/> is
        /// trimming it's contents. 
        /// </summary>
        /// <param name="textBlock">The current <see cref="TextBlock"/> being checked.</param>
        /// <returns>True if the text in the TextBlock is being trimmed.</returns>
        static bool CalculateIsTextTrimmed(TextBlock textBlock)
        {
            // when the TextBlock's IsArrangeValid property is set to false, a
            // layout pass must occur before the TextBlock can be rendered.
            if (textBlock.IsArrangeValid == false)
            {
                // Reporting false here clears the tooltip; it is set again on the next size
                // change, once arrangement is valid.
                return false;
            }

            // Built from the TextBlock's own font settings so the measured text matches the
            // rendered one.
            var typeface = new Typeface(
                    textBlock.FontFamily,
                    textBlock.FontStyle,
                    textBlock.FontWeight,
                    textBlock.FontStretch);

            // Measured in the current culture and at the element's DPI. Example: in a block 100
            // pixels wide and 16 high, text that wraps to two 16-pixel lines measures 32 high and
            // counts as trimmed, as does a single word wider than 100, which makes MinWidth exceed
            // MaxTextWidth.
            var formattedText = new FormattedText(
                    textBlock.Text,
                    Thread.CurrentThread.CurrentCulture,
                    textBlock.FlowDirection,
                    typeface,
                    textBlock.FontSize,
                    textBlock.Foreground,
                    VisualTreeHelper.GetDpi(textBlock).PixelsPerDip)
            {
                // always calculate the formatted text using no trimming
                MaxTextWidth = textBlock.ActualWidth
            };

            // when calculating text that is trimmed with an ellipsis, the exact
            // size that the trimming must occupy is unknown. In order to
            // determine if the text block is being trimmed, calculate the
            // formatted text without trimming and compare the size to the
            // trimmed TextBlock's actual size.
            return
                formattedText.Height > textBlock.ActualHeight ||
                formattedText.MinWidth > formattedText.MaxTextWidth;
        }

        #endregion

        #region ChangedCommand

        /// <summary>
        /// Defaults to null; only TextBoxes react, and only when the new value passes IsValid.
        /// </summary>
        public static readonly DependencyProperty ChangedCmdProperty =
            DependencyProperty.RegisterAttached("ChangedCmd", typeof(ICommand),
                typeof(UxProperties), new PropertyMetadata(defaultValue: null,
                    propertyChangedCallback: OnChangedCmdPropertyChanged));

        public static ICommand GetChangedCmd(DependencyObject obj) => (ICommand)obj.GetValue(ChangedCmdProperty);

        public static void SetChangedCmd(DependencyObject obj, ICommand value) => obj.SetValue(ChangedCmdProperty, value);

        /// <summary>
        /// Uses the same unsubscribe-then-subscribe order as AutoTooltip, so replacing one command
        /// with another keeps a single TextChanged handler.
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
        /// Mirrors OnTextBlockUnloaded: handlers go while the TextBox is out of the tree, and one
        /// Loaded handler is armed.
        /// </summary>
        static void TextBoxUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                Unsubscribe(textBox);
                textBox.Loaded -= TextBoxLoaded;
                textBox.Loaded += TextBoxLoaded;
            }
        }

        /// <summary>
        /// Re-subscribes only if the command stored on the TextBox still passes IsValid.
        /// </summary>
        static void TextBoxLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                textBox.Loaded -= TextBoxLoaded;
                Unsubscribe(textBox);
                if (GetChangedCmd(textBox).IsValid())
                {
                    Subscribe(textBox);
                }
            }
        }

        static void Subscribe(TextBox textBox)
        {
            textBox.TextChanged += TextBoxTextChanged;
            textBox.Unloaded += TextBoxUnloaded;
        }

        static void Unsubscribe(TextBox textBox)
        {
            textBox.TextChanged -= TextBoxTextChanged;
            textBox.Unloaded -= TextBoxUnloaded;
        }

        private static void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                // Pushing the Text binding here updates the source on every change, whatever the
                // binding's own trigger is. It happens before the command runs, so the command
                // sees a source that already holds the new text.
                var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);

                if (bindingExpression.IsValid())
                {
                    bindingExpression.UpdateSource();
                }

                var command = GetChangedCmd(textBox);

                if (command.IsValid())
                {
                    // The command receives the current Text as its parameter through ExecuteIfCan.
                    command.ExecuteIfCan(textBox.Text);
                }
            }
        }

        #endregion

        #region RuleParamMax

        /// <summary>
        /// Registered without metadata, so the default is 0 and no callback runs; like the three
        /// properties below, it only stores a value for other code to read.
        /// </summary>
        public static readonly DependencyProperty RuleParamMaxProperty =
            DependencyProperty.RegisterAttached("RuleParamMax", typeof(int),
                typeof(UxProperties));

        public static int GetRuleParamMax(DependencyObject obj) => (int)obj.GetValue(RuleParamMaxProperty);

        public static void SetRuleParamMax(DependencyObject obj, int value) => obj.SetValue(RuleParamMaxProperty, value);

        #endregion

        #region RuleParamMin

        public static readonly DependencyProperty RuleParamMinProperty =
            DependencyProperty.RegisterAttached("RuleParamMin", typeof(int),
                typeof(UxProperties));

        public static int GetRuleParamMin(DependencyObject obj) => (int)obj.GetValue(RuleParamMinProperty);

        public static void SetRuleParamMin(DependencyObject obj, int value) => obj.SetValue(RuleParamMinProperty, value);

        #endregion

        #region RuleParamName

        /// <summary>
        /// Default is null; nothing in this class reacts to changes.
        /// </summary>
        public static readonly DependencyProperty RuleParamNameProperty =
            DependencyProperty.RegisterAttached("RuleParamName", typeof(string),
                typeof(UxProperties));

        public static string GetRuleParamName(DependencyObject obj) => (string)obj.GetValue(RuleParamNameProperty);

        public static void SetRuleParamName(DependencyObject obj, string value) => obj.SetValue(RuleParamNameProperty, value);

        #endregion

        #region RuleSubTypeName

        public static readonly DependencyProperty RuleSubTypeNameProperty =
            DependencyProperty.RegisterAttached("RuleSubTypeName", typeof(string),
                typeof(UxProperties));

        public static string GetRuleSubTypeName(DependencyObject obj) => (string)obj.GetValue(RuleSubTypeNameProperty);

        public static void SetRuleSubTypeName(DependencyObject obj, string value) => obj.SetValue(RuleSubTypeNameProperty, value);

        #endregion
    }
}
