/*
 * Normalises asset names before storing them. A trailing .js or .css extension, matched ignoring
 * case, is cut off so that paths can add the right extension later.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;
    using System.IO;

    using AssetsOptimizer.Web;

    public class AssetRegistrar : IAssetRegistrar
    {
        private readonly IAssetsStorage assetsStorage;

        public AssetRegistrar() : this(new AssetsStorage())
        {
            
        }

        public AssetRegistrar(IAssetsStorage assetsStorage)
        {
            if (assetsStorage == null)
            {
                throw new ArgumentNullException("assetsStorage");
            }

            this.assetsStorage = assetsStorage;
        }

        public void Register(Asset asset)
        {
            string extension = Path.GetExtension(asset.Name.ToLower());

            if (extension == ".js" || extension == ".css")
            {
                // Example: for "Site.JS" the extension is ".js" from the lowered name, and the
                // original name loses 3 characters to become "Site".
                asset.Name = asset.Name.Substring(0, asset.Name.Length - extension.Length);
            }

            assetsStorage.Add(asset);
        }
    }
}
