namespace Milestone.AnalyticsConfig.Properties
{
    /// <summary>
    /// The plugin's images, embedded beside its code (Resources/*.png).
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap Analytics =>
            new(typeof(Resources).Assembly.GetManifestResourceStream("Milestone.AnalyticsConfig.Resources.Analytics.png")!);
    }
}
