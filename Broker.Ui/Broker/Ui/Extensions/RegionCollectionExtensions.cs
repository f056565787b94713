/*
 * Empties every region in a Prism region collection of its views, and does nothing when the
 * collection fails IsValid.
 */
using Broker.Common.Extensions;
using Prism.Regions;

namespace Broker.Ui.Extensions
{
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
