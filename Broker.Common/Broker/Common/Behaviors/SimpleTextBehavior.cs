using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Broker.Common.Extensions;
using Microsoft.Xaml.Behaviors;

namespace Broker.Common.Behaviors
{
    public class SimpleTextBehavior : Behavior<UIElement>
    {
        #region ==================== Dependency Properties ====================

        /// <summary>
        /// Gets or sets a value indicating whether the behavior is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        // Using a DependencyProperty as the backing store for IsEnabled.
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(SimpleTextBehavior),
            new PropertyMetadata(true));

        #endregion

        #region ==================== Fields ====================

        /// <summary>
        /// Regex to match disallowed characters.
        /// </summary>
        private static readonly Regex DisallowedCharactersRegex = new Regex(@"[^a-zA-Z0-9_-]");

        #endregion

        #region ==================== Private Methods ====================

        /// <summary>
        /// Handles the PreviewTextInput event for the AssociatedObject.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = DisallowedCharactersRegex.IsMatch(e.Text);
        }

        /// <summary>
        /// Handles the PreviewKeyDown event for the AssociatedObject.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the Paste event for the AssociatedObject.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                if (e.DataObject.GetData(DataFormats.Text) is not string pastedText || !pastedText.IsValid())
                {
                    e.CancelCommand();
                    return;
                }

                var validText = RemoveDisallowedCharacters(pastedText);
                if (sender is TextBox textBox)
                {
                    var caretIndex = textBox.SelectionStart;
                    var selectionLength = textBox.SelectionLength;
                    if (textBox.MaxLength > 0)
                    {
                        var remaining = Math.Max(0, textBox.MaxLength - (textBox.Text.Length - selectionLength));
                        validText = validText.Substring(0, Math.Min(validText.Length, remaining));
                    }
                    textBox.Text = textBox.Text.Remove(caretIndex, selectionLength).Insert(caretIndex, validText);
                    textBox.CaretIndex = caretIndex + validText.Length;
                }
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Removes disallowed characters from the given text.
        /// </summary>
        /// <param name="text">The text to process.</param>
        /// <returns>The text without disallowed characters.</returns>
        private static string RemoveDisallowedCharacters(string text)
        {
            return text.IsValid() ? DisallowedCharactersRegex.Replace(text, string.Empty) : string.Empty;
        }

        #endregion

        #region ==================== Protected Methods ====================

        /// <summary>
        /// Called after the behavior is attached to an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            if (!IsEnabled)
            {
                return;
            }

            base.OnAttached();
            if (AssociatedObject is not TextBox textBox || !textBox.IsValid())
            {
                return;
            }

            textBox.PreviewTextInput += OnPreviewTextInput;
            textBox.PreviewKeyDown += OnPreviewKeyDown;
            DataObject.AddPastingHandler(textBox, OnPaste);
        }

        /// <summary>
        /// Called when the behavior is being detached from its AssociatedObject, but before it has actually occurred.
        /// </summary>
        protected override void OnDetaching()
        {
            if (AssociatedObject is not TextBox textBox || !textBox.IsValid())
            {
                base.OnDetaching();
                return;
            }

            textBox.PreviewTextInput -= OnPreviewTextInput;
            textBox.PreviewKeyDown -= OnPreviewKeyDown;
            DataObject.RemovePastingHandler(textBox, OnPaste);
            base.OnDetaching();
        }

        #endregion
    }
}
