/*
 * Tests floats for zero; the two params helpers apply IsZero to each argument.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.NumericExtensions;

public static class FloatEx
{
    public static bool AllAreZero(params float[] args)
    {
        return args.All(IsZero);
    }

    public static bool AnyAreZero(params float[] args)
    {
        return args.Any(IsZero);
    }

    public static bool IsNotZero(this float value)
    {
        return !value.IsZero();
    }

    public static bool IsZero(this float value)
    {
        // Only 0 and -0 pass, since float.Epsilon is the smallest positive float; NaN fails.
        return Math.Abs(value - 0) < float.Epsilon;
    }
}
