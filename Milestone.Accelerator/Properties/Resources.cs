namespace Milestone.Accelerator.Properties
{
    /// <summary>
    /// The plugin's images, embedded beside its code (Resources/*.png).
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap HaloNode => Load("HaloNode");

        internal static System.Drawing.Bitmap RootNode => Load("RootNode");

        private static System.Drawing.Bitmap Load(string name) =>
            new(typeof(Resources).Assembly.GetManifestResourceStream($"Milestone.Accelerator.Resources.{name}.png")!);
    }
}
