/*
 * Keeps the assets registered during a request in a set stored in the request's Items under
 * "AssetsList". Separate storage instances within one request therefore share a single collection.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System.Collections.Generic;
    using System.Web;

    using AssetsOptimizer.Web;

    internal class AssetsStorage : IAssetsStorage
    {
        private HttpContextBase httpContext;

        public AssetsStorage()
        {
            this.httpContext = new HttpContextWrapper(HttpContext.Current);
        }

        public void Add(Asset asset)
        {
            AssetsList.Add(asset);
        }

        public ICollection<Asset> GetAll()
        {
            return AssetsList;
        }

        /// <summary>
        /// Creates and stores the set on first access in a request. Because it is a HashSet, adding
        /// an asset the set already holds has no effect.
        /// </summary>
        private HashSet<Asset> AssetsList
        {
            get
            {
                if (this.httpContext.Items["AssetsList"] != null)
                {
                    return this.httpContext.Items["AssetsList"] as HashSet<Asset>;
                }

                var list = new HashSet<Asset>();
                this.httpContext.Items["AssetsList"] = list;

                return list;
            }
        }
    }
}
