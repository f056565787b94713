/*
 * Removes every view from each region in a Prism region collection. It does nothing when the
 * collection fails its IsValid check.
 */
namespace Broker.AnalyticsConfig.Extensions
{
    using Broker.Common.Extensions;

    using Prism.Regions;

    internal static class RegionCollectionExtensions
    {
        public static void RemoveAllViews(this IRegionCollection self)
        {
            if (!self.IsValid())
            {
                return;
            }

            foreach (var region in self)
            {
                region.RemoveAll();
            }
        }
    }
}
