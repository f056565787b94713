/*
 * Localized strings are read by resource name through one shared ResourceManager, using Culture
 * when it is set and the current UI culture when it is null.
 */
namespace Broker.Common.Resources.Locales
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of Strings.resx, in the current UI culture.
    /// </summary>
    internal static class Strings
    {
        public static ResourceManager ResourceManager { get; } = new("Broker.Common.Resources.Locales.Strings", typeof(Strings).Assembly);

        public static CultureInfo? Culture { get; set; }

        /// <summary>
        /// The null-forgiving operator hides a missing resource name, for which GetString returns
        /// null.
        /// </summary>
        public static string ActivateDPTZ => ResourceManager.GetString(nameof(ActivateDPTZ), Culture)!;

        public static string Track => ResourceManager.GetString(nameof(Track), Culture)!;
    }
}
