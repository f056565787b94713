/*
 * Clamps an int into min..max by returning whichever bound it passes.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.NumericExtensions;

public static class IntEx
{
    public static int Clamp(this int value, int min, int max)
    {
        // Min is checked first, so with min 5 and max 3 a value of 4 returns 5.
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }
}
