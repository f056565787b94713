/*
 * A TextBox limited to numbers between MinValue and MaxValue, with up and down template buttons.
 * Typed characters are filtered by a regex before they reach the text, and pasted text is
 * normalized and inserted in place of the paste. Every text change feeds a subject that, after 500
 * ms without further changes, runs OnChangeSubject on the dispatcher: it parses the text,
 * truncates it to one decimal, clamps it, rounds it for whole numbers and pushes it to the binding
 * source. Losing focus and the step buttons run the same normalization at once, and bindings are
 * detached on Unloaded and restored on the next Loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Broker.AnalyticsConfig.Extensions;
using Broker.Common.Extensions;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Controls.Custom
{
    /// <summary>
    /// Both parts are optional: OnApplyTemplate hooks whichever of them the template supplies.
    /// </summary>
    [TemplatePart(Name = "PART_UpButton", Type = typeof(CompositeButton))]
    [TemplatePart(Name = "PART_DownButton", Type = typeof(CompositeButton))]
    internal class NumericTextBox : System.Windows.Controls.TextBox
    {
        /// <summary>
        /// Receives one signal per text change; the throttled subscription in the constructor turns
        /// bursts of signals into a single normalization.
        /// </summary>
        private readonly Subject<Unit> _changeSubject;

        private CompositeButton _downButton;

        /// <summary>
        /// The minimum as last passed to coercion, after Normalize but before the 0.1 offset;
        /// OnOnlyWholeNumbersChanged writes it back so the offset can be recomputed for the new
        /// flag.
        /// </summary>
        private double _originalMinValue;

        /// <summary>
        /// Rebuilt by UpdateRegex whenever OnlyWholeNumbers changes.
        /// </summary>
        private System.Text.RegularExpressions.Regex _regex;

        private CompositeButton _upButton;

        /// <summary>
        /// Holds the bindings taken off in OnUnloaded; it is null outside an unload-load cycle,
        /// which tells OnLoaded to skip restoring.
        /// </summary>
        private List<(DependencyProperty Property, BindingBase Binding)> _clearedBindings;

        static NumericTextBox()
        {
            // MinValue is coerced through OnCoerceMinValue and, when it changes, OnMinValue raises
            // the text up to it.
            MinValueProperty = DependencyProperty.Register(
                "MinValue",
                typeof(double),
                typeof(NumericTextBox),
                new PropertyMetadata(
                    (double)0,
                    OnMinValue,
                    OnCoerceMinValue));

            // MaxValue is only truncated to one decimal, so 99.99 becomes 99.9. With no change
            // callback, the text is checked against it at the next normalization, and its default
            // of 0 clamps every positive value to 0 until it is set.
            MaxValueProperty = DependencyProperty.Register(
                "MaxValue",
                typeof(double),
                typeof(NumericTextBox),
                new PropertyMetadata(
                    (double)0,
                    null,
                    (_, xx) => Truncate((double)xx)));

            OnlyWholeNumbersProperty = DependencyProperty.Register(
                "OnlyWholeNumbers",
                typeof(bool),
                typeof(NumericTextBox),
                new PropertyMetadata(
                    false,
                    OnOnlyWholeNumbersChanged));

            // Makes the default style lookup use this type instead of TextBox.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericTextBox),
                new FrameworkPropertyMetadata(typeof(NumericTextBox)));
        }

        public NumericTextBox()
        {
            Resources.SetTheme();
            DataObject.AddPastingHandler(this, OnPaste);
            UpdateRegex();
            // The subject must exist before OnlyWholeNumbers is set below: that change normalizes
            // the text, the write raises OnTextChanged, and OnTextChanged calls OnNext on the
            // subject.
            _changeSubject = new Subject<Unit>();
            // Throttle waits for 500 ms with no new signal and emits only the last one;
            // ObserveOnDispatcher moves the callback onto the dispatcher so it may touch Text, and
            // errors go to the handler from Const.EmptyAction.
            _changeSubject.Throttle(TimeSpan.FromMilliseconds(500))
                .ObserveOnDispatcher()
                .Subscribe(OnChangeSubject, Const.EmptyAction<Exception>());

            // Changing the default false to true runs the change callback. It re-applies MinValue,
            // picks the integer regex and normalizes the still empty text, which fails to parse
            // and becomes MinValue, 0 by default.
            OnlyWholeNumbers = true;

            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        public static readonly DependencyProperty MinValueProperty;

        public static readonly DependencyProperty MaxValueProperty;

        public static readonly DependencyProperty OnlyWholeNumbersProperty;

        public double MinValue
        {
            get => (double)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }

        public double MaxValue
        {
            get => (double)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        public bool OnlyWholeNumbers
        {
            get => (bool)GetValue(OnlyWholeNumbersProperty);
            set => SetValue(OnlyWholeNumbersProperty, value);
        }
        
        /// <summary>
        /// Records every locally set property that carries a binding and then clears them all; the
        /// handler removes itself so it fires once per cycle, until OnLoaded adds it back.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= OnUnloaded;
            _clearedBindings = new List<(DependencyProperty Property, BindingBase Binding)>();
            var enumerator = GetLocalValueEnumerator();
            while (enumerator.MoveNext())
            {
                var binding = BindingOperations.GetBindingBase(this, enumerator.Current.Property);
                if (binding != null)
                {
                    _clearedBindings.Add((enumerator.Current.Property, binding));
                }
            }
            BindingOperations.ClearAllBindings(this);
        }

        /// <summary>
        /// A first load finds no stored bindings and returns, leaving the constructor's Unloaded
        /// handler in place.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_clearedBindings == null)
            {
                return;
            }

            foreach (var (property, binding) in _clearedBindings)
            {
                BindingOperations.SetBinding(this, property, binding);
            }

            _clearedBindings = null;
            Unloaded += OnUnloaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _upButton = GetTemplateChild("PART_UpButton") as CompositeButton;
            _downButton = GetTemplateChild("PART_DownButton") as CompositeButton;
            if (_upButton != null)
            {
                _upButton.Click += NumericUpClick;
            }

            if (_downButton != null)
            {
                _downButton.Click += NumericDownClick;
            }
        }

        /// <summary>
        /// The regex is applied to the typed fragment only, not to the whole resulting text. With
        /// whole numbers, "7" and "-" pass, while "." is rejected and marked handled, so it never
        /// reaches the text.
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsTextAllowed(e.Text))
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Every change signals the subject, including the writes made by normalization itself;
            // a follow-up pass on already normalized text gives the same string, and
            // SetTextAndUpdateSource does not write it again.
            _changeSubject.OnNext(Unit.Default);
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Example with MinValue 0, MaxValue 100 and whole numbers: "42.76" truncates to 42.7 and
        /// rounds to 43, "250" becomes "100" and "abc" becomes "0". Without whole numbers, "42.76"
        /// becomes "42.7". MinValue is checked first, so it wins if it exceeds MaxValue.
        /// </summary>
        private void OnChangeSubject(Unit obj)
        {
            string value;

            // Validate, apply min or max and truncate
            if (double.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
            {
                result = Truncate(result);
                if (result < MinValue)
                {
                    value = MinValue.ToString(CultureInfo.InvariantCulture);
                }
                else if (result > MaxValue)
                {
                    value = MaxValue.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    // Math.Round rounds halves to even by default, so 42.5 gives 42 and 43.5 gives
                    // 44.
                    value = OnlyWholeNumbers
                        ? Math.Round(result).ToString(CultureInfo.InvariantCulture)
                        : result.ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // Case where Text is not a valid number
                value = MinValue.ToString(CultureInfo.InvariantCulture);
            }

            SetTextAndUpdateSource(value);
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Validate the clipping data here, because by the time TextChanged is called,
            // the clipping data is already pasted
            // NOTE: Clipboard.GetText() does not work, because at the time the event is called,
            //          Clipboard is not updated
            if (e.SourceDataObject.GetData(DataFormats.UnicodeText) is string text)
            {
                if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
                {
                    result = Truncate(result);
                    var value = result < MinValue
                        ? MinValue.ToString(CultureInfo.InvariantCulture)
                        : result > MaxValue
                            ? MaxValue.ToString(CultureInfo.InvariantCulture)
                            : OnlyWholeNumbers
                                ? Math.Round(result).ToString(CultureInfo.InvariantCulture)
                                : result.ToString(CultureInfo.InvariantCulture);
                    SetTextAndUpdateSource(value);
                }
                else
                {
                    SetTextAndUpdateSource(MinValue.ToString(CultureInfo.InvariantCulture));
                }
            }

            // Cancelling the paste means the clipboard text itself is never inserted; only the
            // normalized value written above reaches the box, and a paste without Unicode text
            // changes nothing.
            e.CancelCommand();
        }
		
        /// <summary>
        /// Normalizes at once instead of waiting for the throttle, so the value is settled and
        /// pushed to the source when focus leaves.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            OnChangeSubject(Unit.Default);
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Only raises the text: a minimum lowered below the current value leaves the text alone.
        /// </summary>
        private static void OnMinValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not NumericTextBox numericTextBox)
            {
                return;
            }

            if (!double.TryParse(e.NewValue.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out var value))
            {
                return;
            }

            // Handle case where Text is an empty string
            if (!numericTextBox.Text.IsValid())
            {
                numericTextBox.SetTextAndUpdateSource(value.ToString(CultureInfo.InvariantCulture));
                return;
            }

            if (double.TryParse(numericTextBox.Text, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var result) && result < value)
            {
                numericTextBox.SetTextAndUpdateSource(value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private static void OnOnlyWholeNumbersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not NumericTextBox numericTextBox)
            {
                return;
            }

            // Assigning the stored uncoerced minimum sends it through OnCoerceMinValue again,
            // which adds 0.1 only when decimals are allowed.
            numericTextBox.MinValue = numericTextBox._originalMinValue;

            // Update regex to set behavior to allow decimals or not
            numericTextBox.UpdateRegex();
            // Normalizes the current text under the new rule; for example, "3.7" becomes "4" when
            // switching to whole numbers, provided MaxValue allows it.
            numericTextBox.OnChangeSubject(Unit.Default);
        }

        /// <summary>
        /// The float pattern allows an optional sign, digits, one point and at most one digit after
        /// it in a single input fragment, so "5" or "." pass while "1.25" entered as one
        /// composition does not.
        /// </summary>
        private void UpdateRegex() =>
            _regex = OnlyWholeNumbers
                ? new System.Text.RegularExpressions.Regex("^-?\\d*$") // int
                : new System.Text.RegularExpressions.Regex("^-?\\d*\\.?\\d?$"); // floats

        private bool IsTextAllowed(string text) => _regex.IsMatch(text);


        /// <summary>
        /// Steps by 1 or 0.1 and formats with F0 or F1, so "4.3" becomes "4.4". Unparsable text is
        /// not stepped, but the normalization that follows still replaces it with MinValue, and it
        /// clamps any stepped value.
        /// </summary>
        private void NumericUpClick(object sender, RoutedEventArgs e)
        {
            if (double.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
            {
                var increment = OnlyWholeNumbers ? 1 : 0.1;
                var myValue = result + increment;
                Text = myValue.ToString(OnlyWholeNumbers ? "F0" : "F1", CultureInfo.InvariantCulture);
            }

            OnChangeSubject(Unit.Default);
        }

        /// <summary>
        /// Same as NumericUpClick with the step subtracted; a step below MinValue is raised back to
        /// it by the normalization call.
        /// </summary>
        private void NumericDownClick(object sender, RoutedEventArgs e)
        {
            if (double.TryParse(Text, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
            {
                var increment = OnlyWholeNumbers ? 1 : 0.1;
                var myValue = result - increment;
                Text = myValue.ToString(OnlyWholeNumbers ? "F0" : "F1", CultureInfo.InvariantCulture);
            }

            OnChangeSubject(Unit.Default);
        }

        /// <summary>
        /// Maps the extremes, the infinities and NaN to 0, so Truncate never multiplies an infinite
        /// or maximal value by 10.
        /// </summary>
        private static double Normalize(double value)
        {
            if (value is double.MaxValue or double.MinValue
                or double.PositiveInfinity or double.NegativeInfinity
                || double.IsInfinity(value)
                || double.IsNaN(value))
            {
                return 0;
            }
            
            return value;
        }

        /// <summary>
        /// Cuts toward zero at one decimal: 3.47 gives 34.7, then 34, then 3.4, and -3.47 gives
        /// -3.4.
        /// </summary>
        private static double Truncate(double value)
        {
            value = Normalize(value);
            return Math.Truncate(value * 10) / 10;
        }

        /// <summary>
        /// Example: setting MinValue to 5 keeps 5 with whole numbers but yields 5.1 when decimals
        /// are allowed; _originalMinValue keeps 5 either way.
        /// </summary>
        private static object OnCoerceMinValue(DependencyObject d, object baseValue)
        {
            if (d is not NumericTextBox numericTextBox)
            {
                return default;
            }

            var value = Convert.ToDouble(baseValue);
            value = Normalize(value);
            
            numericTextBox._originalMinValue = value;
            return Truncate(value) + (numericTextBox.OnlyWholeNumbers ? 0 : 0.1);
        }

        /// <summary>
        /// Comparing first avoids a TextChanged, and with it another throttled pass, when nothing
        /// changed. The binding is pushed in both cases, and the null check skips an unbound box.
        /// </summary>
        private void SetTextAndUpdateSource(string value)
        {
            if (Text != value)
            {
                Text = value;
            }

            GetBindingExpression(System.Windows.Controls.TextBox.TextProperty)?.UpdateSource();
        }
    }
}
