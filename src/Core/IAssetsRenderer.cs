/*
 * Turns a collection of one asset type into markup text, which AssetsManager writes to the page.
 */
using System.Collections.Generic;
using AssetsOptimizer.Web;

namespace AssetsOptimizer.Core
{
    public interface IAssetsRenderer
    {
        string Render<T>(ICollection<T> assets) where T : Asset;
    }
}
