namespace Milestone.ForensicSearch.Properties
{
    /// <summary>
    /// The plugin's images, embedded beside its code (Resources/*.png).
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap Icon =>
            new(typeof(Resources).Assembly.GetManifestResourceStream("Milestone.ForensicSearch.Resources.Icon.png")!);
    }
}
