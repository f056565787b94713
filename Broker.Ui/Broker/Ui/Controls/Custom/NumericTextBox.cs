/*
 * A TextBox for integer entry bounded by MinValue and MaxValue. Typed input is filtered chunk by
 * chunk, and pasted text is replaced by a clamped value. Every text change feeds a subject. Once
 * typing pauses, its throttled output runs on the dispatcher and clamps or resets the text. The up
 * and down template buttons step the value by one and then clamp at once. Text that does not parse
 * as an int ends up as MinValue.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using CompositeButton = Broker.AnalyticsConfig.Controls.Custom.CompositeButton;

namespace Broker.Ui.Controls.Custom;

[TemplatePart(Name = "PART_UpButton", Type = typeof(CompositeButton))]
[TemplatePart(Name = "PART_DownButton", Type = typeof(CompositeButton))]
internal class NumericTextBox : TextBox
{
    public static readonly DependencyProperty MinValueProperty;
    public static readonly DependencyProperty MaxValueProperty;
    /// <summary>
    /// Matches an optional leading minus followed by digits. It is applied to each chunk of typed
    /// input on its own, not to the whole resulting text.
    /// </summary>
    private static readonly Regex _regex;
    /// <summary>
    /// Receives one Unit per text change. Only its throttled output rewrites the text.
    /// </summary>
    private readonly Subject<Unit> _changeSubject;
    private CompositeButton _downButton;
    private CompositeButton _upButton;


    static NumericTextBox()
    {
        // MinValue defaults to int.MinValue and MaxValue to int.MaxValue, so an unconfigured box
        // accepts the whole int range. OnMinValue runs on each MinValue change.
        MinValueProperty = DependencyProperty.Register(nameof(MinValue),
                                                       typeof(int),
                                                       typeof(NumericTextBox),
                                                       new PropertyMetadata(int.MinValue, OnMinValue));

        MaxValueProperty = DependencyProperty.Register(nameof(MaxValue),
                                                       typeof(int),
                                                       typeof(NumericTextBox),
                                                       new PropertyMetadata(int.MaxValue));
        _regex = new Regex("^-?\\d*$");

        // WPF then looks up a default style keyed by this type, and that style supplies the
        // template holding the PART_ buttons.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericTextBox),
                                                 new FrameworkPropertyMetadata(typeof(NumericTextBox)));
    }

    public NumericTextBox()
    {
        Resources.SetTheme();

        DataObject.AddPastingHandler(this, OnPaste);

        _changeSubject = new Subject<Unit>();
        // Throttle emits only after 500 ms pass with no new change, so clamping waits for the user
        // to pause. ObserveOnDispatcher brings that timer callback back to the constructing
        // thread's dispatcher, which setting Text needs. Writing Text from the handler raises one
        // more change and one more pass, and that pass finds the value in range and leaves it.
        _changeSubject.Throttle(TimeSpan.FromMilliseconds(500))
                      .ObserveOnDispatcher()
                      .Subscribe(OnChangeSubject, _ => { }, () => { });
    }

    /// <summary>
    ///     Gets or sets the MinValue property. This dependency property indicates the minimum value till which the numeric up down can
    ///     decrement.
    /// </summary>
    public int MinValue
    {
        get => (int)GetValue(MinValueProperty);
        set => SetValue(MinValueProperty, value);
    }

    /// <summary>
    ///     Gets or sets the MaxValue property. This dependency property indicates the maximum value till which the numeric up down can
    ///     increment.
    /// </summary>
    public int MaxValue
    {
        get => (int)GetValue(MaxValueProperty);
        set => SetValue(MaxValueProperty, value);
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _upButton = GetTemplateChild("PART_UpButton") as CompositeButton;
        _downButton = GetTemplateChild("PART_DownButton") as CompositeButton;

        _upButton.Click += NumericUpClick;
        _downButton.Click += NumericDownClick;
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e)
    {
        // Marking the event handled stops a disallowed chunk, such as a letter, from reaching the
        // text.
        if (!IsTextAllowed(e.Text))
        {
            e.Handled = true;
        }
        base.OnPreviewTextInput(e);
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        _changeSubject.OnNext(Unit.Default);
        base.OnTextChanged(e);
    }

    /// <summary>
    /// Example with MinValue 0 and MaxValue 10: "15" becomes "10" and "-3" becomes "0". Empty text
    /// or a lone "-" fails to parse and also becomes "0".
    /// </summary>
    private void OnChangeSubject(Unit obj)
    {
        if (int.TryParse(Text, out int value))
        {
            if (value < MinValue)
            {
                Text = MinValue.ToString();
            }
            else if (value > MaxValue)
            {
                Text = MaxValue.ToString();
            }
        }
        else
        {
            Text = MinValue.ToString();
        }
    }

    /// <summary>
    /// Cancelling the command at the end means the pasted string is never inserted at the caret.
    /// Instead the whole text is replaced by the clamped number, or by MinValue if it does not
    /// parse. A paste without Unicode text changes nothing.
    /// </summary>
    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        if (e.SourceDataObject.GetData(DataFormats.UnicodeText) is string text)
        {
            if (int.TryParse(text, out int num))
            {
                Text = num < MinValue ? MinValue.ToString() : num > MaxValue ? MaxValue.ToString() : num.ToString();
            }
            else
            {
                Text = MinValue.ToString();
            }
        }

        e.CancelCommand();
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
        // Text.IsValid is a string extension. When it reports false, leaving the box resets the
        // text to MinValue.
        if (!Text.IsValid())
        {
            Text = MinValue.ToString();
        }

        base.OnLostFocus(e);
    }

    /// <summary>
    /// Replaces only text still holding int.MinValue, the MinValue default. So a box showing
    /// "-2147483648" follows a newly set minimum such as 0, while a value the user typed stays.
    /// </summary>
    private static void OnMinValue(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is NumericTextBox numericTextBox &&
            int.TryParse(numericTextBox.Text, out int currentValue) &&
            currentValue == int.MinValue)
        {
            numericTextBox.Text = e.NewValue.ToString();
        }
    }

    private static bool IsTextAllowed(string text) => _regex.IsMatch(text);

    /// <summary>
    /// Steps by one and then clamps at once through OnChangeSubject instead of waiting for the
    /// throttle. Text that does not parse is not stepped, and the same call resets it to MinValue.
    /// </summary>
    private void NumericUpClick(object sender, RoutedEventArgs e)
    {
        if (int.TryParse(Text, out int num))
        {
            Text = (num + 1).ToString();
        }
        OnChangeSubject(Unit.Default);
    }

    private void NumericDownClick(object sender, RoutedEventArgs e)
    {
        if (int.TryParse(Text, out int num))
        {
            Text = (num - 1).ToString();
        }
        OnChangeSubject(Unit.Default);
    }
}
