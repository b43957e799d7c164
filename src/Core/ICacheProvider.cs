/*
 * Contract for a string cache keyed by string, where inserted entries carry a CacheDependency.
 */
using System.Web.Caching;

namespace AssetsOptimizer.Core
{
    public interface ICacheProvider
    {
        void Insert(string key, string content, CacheDependency cacheDependency);
        string Get(string key);
        bool Contains(string key);
    }
}
