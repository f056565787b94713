// Stand-in for MaterialDesignThemes.Wpf's colour theme (not served here): a dictionary of the theme brushes.
using System.Windows;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public enum BaseTheme
    {
        Light,
        Dark
    }

    public enum ColorSelection
    {
        None
    }

    /// <summary>Which colours get a contrast adjustment; this stand-in adjusts none.</summary>
    public class ColorAdjustment
    {
        public ColorSelection Colors { get; set; }
    }

    /// <summary>
    /// Holds the paper, body, primary and secondary brushes for the base theme and colours set,
    /// rebuilt on every change.
    /// </summary>
    public class CustomColorTheme : ResourceDictionary
    {
        private BaseTheme _baseTheme;
        private Color _primaryColor;
        private Color _secondaryColor;

        public BaseTheme BaseTheme
        {
            get => _baseTheme;
            set { _baseTheme = value; Apply(); }
        }

        public ColorAdjustment ColorAdjustment { get; set; }

        public Color PrimaryColor
        {
            get => _primaryColor;
            set { _primaryColor = value; Apply(); }
        }

        public Color SecondaryColor
        {
            get => _secondaryColor;
            set { _secondaryColor = value; Apply(); }
        }

        private void Apply()
        {
            var dark = BaseTheme == BaseTheme.Dark;
            this["MaterialDesignPaper"] = new SolidColorBrush(dark ? Color.FromRgb(0x30, 0x30, 0x30) : Color.FromRgb(0xFA, 0xFA, 0xFA));
            this["MaterialDesignBody"] = new SolidColorBrush(dark ? Colors.White : Color.FromRgb(0x21, 0x21, 0x21));
            this["PrimaryHueMidBrush"] = new SolidColorBrush(PrimaryColor);
            this["PrimaryHueMidForegroundBrush"] = new SolidColorBrush(Colors.White);
            this["SecondaryHueMidBrush"] = new SolidColorBrush(SecondaryColor);
        }
    }
}
