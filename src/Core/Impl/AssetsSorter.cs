/*
 * Orders assets by SortOrder, ascending, into a new list; OrderBy is stable, so ties keep their
 * input order.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System.Collections.Generic;
    using System.Linq;

    using AssetsOptimizer.Web;

    public class AssetsSorter : IAssetsSorter
    {
        public List<Asset> Sort(IEnumerable<Asset> assets)
        {
            return assets.OrderBy(x => x.SortOrder).ToList();
        }
    }
}
