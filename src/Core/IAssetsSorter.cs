/*
 * Orders a sequence of assets and returns the ordered result as a list.
 */
using System.Collections.Generic;
using AssetsOptimizer.Web;

namespace AssetsOptimizer.Core
{
    public interface IAssetsSorter
    {
        List<Asset> Sort(IEnumerable<Asset> assets);
    }
}
