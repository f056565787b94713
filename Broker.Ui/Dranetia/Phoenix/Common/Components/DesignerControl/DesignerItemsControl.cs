/*
 * Holds three settings as dependency properties on an abstract ItemsControl base, so a derived
 * designer surface can be made read-only, given a selection-change delay or limited to selecting
 * items.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    public abstract class DesignerItemsControl : ItemsControl
    {
        #region DependencyProperties

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(DesignerItemsControl),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Stored as an int with a default of 200; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty SelectionChangedDelayProperty =
            DependencyProperty.Register(nameof(SelectionChangedDelay), typeof(int), typeof(DesignerItemsControl),
                new FrameworkPropertyMetadata(200));

        /// <summary>
        /// Defaults to false and is independent of IsReadOnly, so both can be set at once.
        /// </summary>
        public static readonly DependencyProperty IsSelectionOnlyModeProperty =
            DependencyProperty.Register(nameof(IsSelectionOnlyMode), typeof(bool), typeof(DesignerItemsControl),
                new FrameworkPropertyMetadata(false));

        #endregion //DependencyProperties

        #region Public Properties

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public int SelectionChangedDelay
        {
            get { return (int)GetValue(SelectionChangedDelayProperty); }
            set { SetValue(SelectionChangedDelayProperty, value); }
        }

        public bool IsSelectionOnlyMode
        {
            get { return (bool)GetValue(IsSelectionOnlyModeProperty); }
            set { SetValue(IsSelectionOnlyModeProperty, value); }
        }

        #endregion //Public Properties
    }
}
