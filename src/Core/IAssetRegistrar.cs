/*
 * Accepts one asset at a time; AssetsManager calls Register for each asset while rendering.
 */
using AssetsOptimizer.Web;

namespace AssetsOptimizer.Core
{
    public interface IAssetRegistrar
    {
        void Register(Asset asset);
    }
}
