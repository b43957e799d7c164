/*
 * Contract that reduces a sequence of file strings to one key string.
 */
using System.Collections.Generic;

namespace AssetsOptimizer.Core
{
    public interface IClientCacheParamProvider
    {
        string GetUniqueKey(IEnumerable<string> files);
    }
}
