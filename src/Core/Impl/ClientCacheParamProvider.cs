/*
 * Computes a signature over the combined text of a set of files and keeps it in the cache, keyed
 * by the joined file list, until any of those files changes. A later call with the same files in
 * the same order returns the cached signature without reading the files again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Caching;

namespace AssetsOptimizer.Core.Impl
{
    public class ClientCacheParamProvider : IClientCacheParamProvider
    {
        private readonly IFileSignatureProvider fileSignatureProvider;
        private readonly ICacheProvider cacheProvider;

        public ClientCacheParamProvider(IFileSignatureProvider fileSignatureProvider,
                                        ICacheProvider cacheProvider)
        {
            if (fileSignatureProvider == null)
            {
                throw new ArgumentNullException("fileSignatureProvider");
            }

            if (cacheProvider == null)
            {
                throw new ArgumentNullException("cacheProvider");
            }

            this.fileSignatureProvider = fileSignatureProvider;
            this.cacheProvider = cacheProvider;
        }

        public string GetUniqueKey(IEnumerable<string> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException("files");
            }

            // Materializes the sequence once, because it is read three times: for the key, for the
            // contents and for the dependencies.
            var filesList = files.ToList();
            // Example: files "a.js" and "b.js" give the key "a.js,b.jssign", so listing the same
            // files in a different order produces a different key.
            string cacheKey = string.Join(",", filesList) + "sign";
            string hashStr = "";
            if (!cacheProvider.Contains(cacheKey))
            {
                // Concatenates the full texts in list order with no separators; File.ReadAllText
                // throws if any file is missing.
                string contents = filesList.Aggregate("", (current, file) => current + File.ReadAllText(file));
                hashStr = fileSignatureProvider.GetSignature(contents);
                // Adds one dependency per file, so changing any of them evicts the signature and
                // the next call recomputes it.
                var cacheDependencies = new AggregateCacheDependency();
                filesList.ForEach(file => cacheDependencies.Add(new CacheDependency(file)));
                cacheProvider.Insert(cacheKey, hashStr, cacheDependencies);
            }
            else
            {
                hashStr = cacheProvider.Get(cacheKey);
            }
            return hashStr;
        }
    }
}
