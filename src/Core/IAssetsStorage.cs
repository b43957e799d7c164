/*
 * Collects added assets so they can be read back together through GetAll, as AssetsManager does
 * before rendering.
 */
using System.Collections.Generic;
using AssetsOptimizer.Web;

namespace AssetsOptimizer.Core
{
    public interface IAssetsStorage
    {
        void Add(Asset asset);
        ICollection<Asset> GetAll();
    }
}
