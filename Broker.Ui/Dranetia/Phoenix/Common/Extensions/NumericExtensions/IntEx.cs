namespace Dranetia.Phoenix.Common.Extensions.NumericExtensions
{
    public static class IntEx
    {
        /// <summary>
        ///     Constrains a value to a provided minimum and maximum value.
        /// </summary>
        /// <param name="value">The current value to be clamped.</param>
        /// <param name="min">The minimum allowable value.</param>
        /// <param name="max">The maximum allowable value.</param>
        /// <returns>A value constrained between the minimum and maximum values.</returns>
        public static int Clamp(this int value, int min, int max)
        {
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
}
