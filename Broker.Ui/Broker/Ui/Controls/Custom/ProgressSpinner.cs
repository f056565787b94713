/*
 * A spinner control that starts the storyboard found through its template's viewbox while visible
 * and stops it while hidden. Before starting, it copies its foreground colour into the model,
 * which derives the spinner's shades. The template part is read again on each template apply, and
 * every visibility change reruns the same start-or-stop check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Broker.Common.Extensions;

namespace Broker.Ui.Controls.Custom;

[TemplatePart(Name = "PART_Viewbox", Type = typeof(Viewbox))]
internal class ProgressSpinner : UserControl
{
    private Viewbox _viewbox;


    static ProgressSpinner() =>
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressSpinner),
                                                 new FrameworkPropertyMetadata(typeof(ProgressSpinner)));

    public ProgressSpinner()
    {
        Model                          =  new ProgressSpinnerModel();
        IsVisibleChanged               += ProgressSpinnerIsVisibleChanged;
    }

    public ProgressSpinnerModel Model { get; }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // The as cast leaves the field null when the template has no part of this name or the part
        // is not a Viewbox.
        _viewbox = GetTemplateChild("PART_Viewbox") as Viewbox;

        HandleAnimation();
    }

    private void ProgressSpinnerIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) =>
        HandleAnimation();

    private void HandleAnimation()
    {
        if (_viewbox.IsValid())
        {
            var storyboard = (Storyboard)_viewbox.FindResource("ProgressSpinnerStoryboard");
            if (IsVisible)
            {
                // While visible, Foreground must be a SolidColorBrush; any other brush, or null,
                // throws ArgumentException. Its colour becomes the model's base colour.
                Model.BaseColor = (Foreground as SolidColorBrush ??
                                   throw new ArgumentException("Foreground must be a SolidColorBrush")).Color;
                storyboard.Begin();
            }
            else
            {
                storyboard.Stop();
            }
        }
    }
}
