/*
 * A bindable colour model that derives two darker, fully opaque shades from a base colour. It
 * raises change notifications for the shades whenever the base colour actually changes.
 */
using System.Windows.Media;

using Prism.Mvvm;

namespace Broker.Ui.Controls.Custom;

internal class ProgressSpinnerModel : BindableBase
{
    #region Private Fields

    private Color _baseColor;
    private Color _color2;
    private Color _color3;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ProgressSpinnerModel"/> class.
    /// </summary>
    public ProgressSpinnerModel() : base()
    {
        // Starts from white so both derived shades are valid before any base colour is assigned.
        _baseColor = Colors.White;
        CalculateColors();
    }

    #region Properties

    public Color BaseColor
    {
        get => _baseColor;
        set
        {
            // SetProperty returns true only when the new colour differs, so an equal colour skips
            // both the recalculation and its notifications.
            if (SetProperty(ref _baseColor, value))
            {
                CalculateColors();
            }
        }
    }

    public Color Color2
    {
        get => _color2;
        private set => SetProperty(ref _color2, value);
    }

    public Color Color3
    {
        get => _color3;
        private set => SetProperty(ref _color3, value);
    }

    /// <summary>
    /// Scale factors for the two shades; Color2 comes out at about half the base brightness and
    /// Color3 at about a fifth.
    /// </summary>
    private static float Color2Multiplier { get; } = 0.49803922f;
    private static float Color3Multiplier { get; } = 0.19607843f;

    #endregion

    private void CalculateColors()
    {
        // Each channel is multiplied and truncated to a byte, so a channel of 100 gives 49 in
        // Color2 and 19 in Color3. FromRgb drops the base colour's alpha.
        Color2 = Color.FromRgb((byte)(_baseColor.R * Color2Multiplier),
                               (byte)(_baseColor.G * Color2Multiplier),
                               (byte)(_baseColor.B * Color2Multiplier));

        Color3 = Color.FromRgb((byte)(_baseColor.R * Color3Multiplier),
                               (byte)(_baseColor.G * Color3Multiplier),
                               (byte)(_baseColor.B * Color3Multiplier));
    }
}
