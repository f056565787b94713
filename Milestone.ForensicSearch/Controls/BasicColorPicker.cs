/*
 * A search filter editor that shows one check box per basic colour. Each time a box is checked or
 * unchecked, it rewrites the filter value's text and its JSON extra data from the ticked boxes.
 * Each box holds its colour in Tag. The static helpers map any colour to the nearest basic colour
 * by squared RGB distance, and the editor uses that mapping to name the ticked colours.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Broker.Common.Services.Utilities;
using Broker.Milestone.Plugins.Client.SearchTypes;
using Milestone.ForensicSearch.Models;
using VideoOS.Platform.Search;

namespace Milestone.ForensicSearch.Controls
{
    /// <summary>
    /// Filter control offering the basic colours as check boxes; the chosen ones go into the filter value's
    /// <see cref="CustomFilterValue.ExtraData"/> as JSON <see cref="BasicColorPickerModel"/>s.
    /// Detected colours are compared by the basic colour they are closest to.
    /// </summary>
    internal sealed class BasicColorPicker : SearchFilterEditControl
    {
        public static readonly Guid UiId = Guid.Parse("5C1D2F0A-4B8E-4E55-9A43-2B7A5F1E9C60");

        /// <summary>
        /// Order matters: OrderBy is stable, so when two entries are equally close, the earlier one
        /// wins.
        /// </summary>
        private static readonly (string Name, Color Color)[] BasicColors =
        [
            ("Black", Colors.Black), ("White", Colors.White), ("Gray", Colors.Gray), ("Red", Colors.Red),
            ("Orange", Colors.Orange), ("Yellow", Colors.Yellow), ("Green", Colors.Green), ("Blue", Colors.Blue),
            ("Purple", Colors.Purple), ("Brown", Colors.Brown), ("Pink", Colors.Pink)
        ];

        private readonly IUtilitiesService _utilities;
        private readonly CheckBox[] _boxes;

        public BasicColorPicker(IUtilitiesService utilities)
        {
            _utilities = utilities;
            // Tag holds the Color so that UpdateValue can read it back straight from the box.
            _boxes = BasicColors.Select(x => new CheckBox { Content = x.Name, Tag = x.Color, Margin = new System.Windows.Thickness(2) }).ToArray();

            var panel = new WrapPanel();
            foreach (var box in _boxes)
            {
                box.Checked += (_, _) => UpdateValue();
                box.Unchecked += (_, _) => UpdateValue();
                panel.Children.Add(box);
            }

            Content = panel;
        }

        public static Color FindClosestColor(Color color) =>
            BasicColors.OrderBy(x => Distance(x.Color, color)).First().Color;

        /// <summary>
        /// For a ticked box's own colour the nearest entry is itself, at distance 0, so the name
        /// matches the box's label.
        /// </summary>
        public static string FriendlyName(Color color) =>
            BasicColors.OrderBy(x => Distance(x.Color, color)).First().Name;

        /// <summary>
        /// Squared RGB distance; the largest possible value, 3 × 255² = 195075, fits easily in an
        /// int. For example, (200,0,0) against Red (255,0,0) gives 55² = 3025.
        /// </summary>
        private static int Distance(Color a, Color b) =>
            (a.R - b.R) * (a.R - b.R) + (a.G - b.G) * (a.G - b.G) + (a.B - b.B) * (a.B - b.B);

        private void UpdateValue()
        {
            // With no CustomFilterValue nothing is written, so ticks made before one is set only
            // take effect on the next change.
            if (FilterValue is not CustomFilterValue value)
                return;

            var chosen = _boxes.Where(x => x.IsChecked == true)
                .Select(x => (Color)x.Tag)
                .Select(c => new BasicColorPickerModel { Name = FriendlyName(c), R = c.R, G = c.G, B = c.B })
                .ToArray();

            value.Text = string.Join(", ", chosen.Select(x => x.Name));
            // With nothing ticked, Text becomes empty and ExtraData becomes null rather than an
            // empty JSON array.
            value.ExtraData = chosen.Length > 0 ? _utilities.ToJson(chosen) : null;
        }
    }
}
