using System.Windows.Media;

namespace Milestone.ForensicSearch.Models
{
    /// <summary>
    /// A colour chosen in the <see cref="Controls.BasicColorPicker"/>, stored as JSON in the filter value.
    /// </summary>
    internal sealed class BasicColorPickerModel
    {
        public string Name { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public Color Color => Color.FromRgb(R, G, B);
    }
}
