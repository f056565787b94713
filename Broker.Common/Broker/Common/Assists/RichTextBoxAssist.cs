/*
 * Exposes an attached Document property so a FlowDocument can be set or bound from XAML, and
 * copies each new value into RichTextBox.Document through the change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Broker.Common.Assists
{
    public static class RichTextBoxAssist
    {
        #region Document attached property

        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.RegisterAttached(
            "Document",
            typeof(FlowDocument),
            typeof(RichTextBoxAssist),
            new FrameworkPropertyMetadata(null, OnDocumentChanged));

        public static FlowDocument GetDocument(DependencyObject obj)
        {
            return (FlowDocument)obj.GetValue(DocumentProperty);
        }

        public static void SetDocument(DependencyObject obj, FlowDocument value)
        {
            obj.SetValue(DocumentProperty, value);
        }

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // On any element other than a RichTextBox, the value is stored but has no effect.
            if (d is not RichTextBox rich)
            {
                return;
            }

            // A null value becomes a fresh empty FlowDocument, so clearing the property shows a
            // blank document.
            rich.Document = e.NewValue as FlowDocument ?? new FlowDocument();
        }

        #endregion
    }
}
