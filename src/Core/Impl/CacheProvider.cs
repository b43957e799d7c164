/*
 * Stores and reads strings in the current request's ASP.NET cache, holding one lock shared by all
 * instances around each call.
 */
using System.Web;
using System.Web.Caching;

namespace AssetsOptimizer.Core.Impl
{
    public class CacheProvider : ICacheProvider
    {
        /// <summary>
        /// Static, so every CacheProvider instance serializes its cache calls on the same object.
        /// </summary>
        private static object lockObject = new object();

        public void Insert(string key, string content, CacheDependency cacheDependency)
        {
            lock (lockObject)
            {
                HttpContext.Current.Cache.Insert(key, content, cacheDependency);
            }
        }

        public string Get(string key)
        {
            lock (lockObject)
            {
                return HttpContext.Current.Cache.Get(key) as string;
            }
        }

        public bool Contains(string key)
        {
            lock (lockObject)
            {
                return HttpContext.Current.Cache[key] != null;
            }
        }
    }
}
