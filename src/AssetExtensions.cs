/*
 * Fluent helpers that set an asset's component name or sort order in place and return that same
 * asset, so calls can be chained.
 */
using AssetsOptimizer.Web;

namespace AssetsOptimizer
{
    public static class AssetExtensions
    {
        public static Asset In(this Asset asset, string componentName)
        {
            asset.ComponentName = componentName;
            return asset;
        }

        public static Asset Sorted(this Asset asset, int sortOrder)
        {
            asset.SortOrder = sortOrder;
            return asset;
        }
    }
}
