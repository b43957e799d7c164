/*
 * Writes cached contents for the requested files straight to the response and marks those files
 * rendered. It walks the list in order and stops at the first uncached file, so only a leading run
 * of cached files is served here, and every file after a miss is left for later processors in its
 * original order.
 */
using System;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class ServerCacheProcessor : IRequestProcessor
    {
        private readonly ICacheProvider cache;

        public ServerCacheProcessor(ICacheProvider cacheProvider)
        {
            if (cacheProvider == null)
            {
                throw new ArgumentNullException("cacheProvider");
            }

            cache = cacheProvider;
        }

        public void Process(RequestProcessData data)
        {
            foreach (var requestedFile in data.RequestedPhysicalFiles)
            {
                if (cache.Contains(requestedFile.PhysicalFilePath))
                {
                    requestedFile.IsRendered = true;
                    data.HttpContext.Response.Write(cache.Get(requestedFile.PhysicalFilePath));
                }
                else
                {
                    break;
                }
            }
        }
    }
}
