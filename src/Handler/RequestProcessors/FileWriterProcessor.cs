/*
 * Writes the contents of each asset not yet served to the response, followed by a newline. It also
 * caches those contents under the asset's physical path with a file dependency, so
 * ServerCacheProcessor can serve them until the file changes.
 */
using System;
using System.Linq;
using System.Web.Caching;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class FileWriterProcessor : IRequestProcessor
    {
        private readonly ICacheProvider cache;

        public FileWriterProcessor(ICacheProvider cache)
        {
            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            this.cache = cache;
        }

        public void Process(RequestProcessData data)
        {
            // Skips assets marked IsRendered, because their contents were already written from the
            // cache.
            foreach (var requestedFile in data.RequestedPhysicalFiles.Where(x => !x.IsRendered))
            {
                cache.Insert(requestedFile.PhysicalFilePath, requestedFile.FileContents, new CacheDependency(requestedFile.PhysicalFilePath));

                data.HttpContext.Response.Write(requestedFile.FileContents);
                data.HttpContext.Response.Write(Environment.NewLine);
            }
        }
    }
}
