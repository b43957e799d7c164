/*
 * Renders release markup that bundles local assets into one tag per component. Each tag points at
 * the configured base path, with the file names and a version key in the URL. Styles are handled
 * first, then scripts. Within each kind, assets with an external reference get their own tag at
 * the external path and are taken out of the list. The rest are grouped by component, and each
 * group becomes one tag whose version key comes from the client cache provider, given the physical
 * paths of the group's files.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using AssetsOptimizer.Configuration;
    using AssetsOptimizer.Web;

    public class ReleaseRenderer : BaseRenderer, IAssetsRenderer
    {
        /// <summary>
        /// Placeholders are the resolved base URL, the comma-separated file names, the version key
        /// and a line break, giving an href such as "/css/site,menu/key".
        /// </summary>
        private const string StyleTemplate = "<link href=\"{0}/{1}/{2}\" rel=\"stylesheet\" type=\"text/css\" />{3}";

        private const string ScriptTemplate = "<script src=\"{0}/{1}/{2}\" type=\"text/javascript\"></script>{3}";

        private readonly IAssetsPathProvider pathProvider;

        private readonly ISettingsRepository settings;

        private readonly IClientCacheParamProvider clientCacheParamProvider;

        private readonly IUrlResolver urlResolver;

        public ReleaseRenderer(IAssetsPathProvider pathProvider, ISettingsRepository settings, IClientCacheParamProvider clientCacheParamProvider, IUrlResolver urlResolver) : base(settings)
        {
            if (pathProvider == null)
            {
                throw new ArgumentNullException("pathProvider");
            }

            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (clientCacheParamProvider == null)
            {
                throw new ArgumentNullException("clientCacheParamProvider");
            }

            if (urlResolver == null)
            {
                throw new ArgumentNullException("urlResolver");
            }

            this.pathProvider = pathProvider;
            this.settings = settings;
            this.clientCacheParamProvider = clientCacheParamProvider;
            this.urlResolver = urlResolver;
        }

        public string Render<T>(ICollection<T> assets) where T : Asset
        {
            var target = new StringBuilder();

            var styles = assets.OfType<Web.Style>();
            // External styles are written first, and Except then drops them, so no style appears
            // both in an external tag and in a bundle. Except also collapses assets that compare
            // equal.
            styles = styles.Except(this.RenderExternalStyles(target, styles));
            // Groups come out in the order their component first appears, and each group keeps the
            // input order.
            var styleFilesGrouped = this.GroupByComponents(styles);

            foreach (var group in styleFilesGrouped)
            {
                this.RenderAssets(target, this.settings.GetStylesConfig(), ReleaseRenderer.StyleTemplate, group);
            }

            var scripts = assets.OfType<Web.Script>();
            scripts = scripts.Except(this.RenderExternalScripts(target, scripts));
            var scriptFilesGrouped = this.GroupByComponents(scripts);

            foreach (var group in scriptFilesGrouped)
            {
                this.RenderAssets(target, this.settings.GetScriptsConfig(), ReleaseRenderer.ScriptTemplate, group);
            }
            
            return target.ToString();
        }

        private IEnumerable<IEnumerable<T>> GroupByComponents<T>(IEnumerable<T> assets) where T: Asset
        {
            return assets.GroupBy(s => s.Component);
        }

        /// <summary>
        /// Example: names "site" and "lib/grid" become "site,lib%7cgrid"; each slash is replaced by
        /// a pipe, which UrlEncode then escapes.
        /// </summary>
        private void RenderAssets<T>(StringBuilder target, BaseAssetConfig assetConfig, string itemTemplate, IEnumerable<T> assetsToRender) where T: Asset
        {
            string path = this.urlResolver.ResolveUrl(assetConfig.Path);
            string files = string.Join(",", assetsToRender.Select(x => HttpUtility.UrlEncode(x.Name.Replace("/", "|"))));
            // When the joined names are empty, no tag is written and no version is computed.
            if (!string.IsNullOrEmpty(files))
            {
                // The version key is computed from the physical paths of the group's files, mapped
                // according to the asset type T, and is URL-encoded into the last URL segment.
                string version = this.clientCacheParamProvider.GetUniqueKey(assetsToRender.Select(asset => this.pathProvider.GetPhysicalPath<T>(asset.Name)));
                target.AppendFormat(itemTemplate, path, files, HttpUtility.UrlEncode(version), Environment.NewLine);
            }
        }

        protected ICollection<Web.Script> RenderExternalScripts(StringBuilder target, IEnumerable<Web.Script> assetsToRender)
        {
            return this.RenderExternal(target, assetsToRender, this.ExternalScripts, this.RenderScript);
        }

        protected ICollection<Web.Style> RenderExternalStyles(StringBuilder target, IEnumerable<Web.Style> stylesToRender)
        {
            return this.RenderExternal(target, stylesToRender, this.ExternalStyles, this.RenderStyle);
        }

        /// <summary>
        /// Walks the configured references in configuration order, so external tags follow that
        /// order rather than the assets' sort order. Each reference writes at most one tag, for the
        /// first asset whose name matches it ignoring case. The matched assets are returned so the
        /// caller can exclude them.
        /// </summary>
        private List<T> RenderExternal<T>(StringBuilder target, IEnumerable<T> assetsToRender, ExternalReferences externalReferences, Action<StringBuilder, string> itemRenderer)
            where T : Asset
        {
            // A null sequence throws; an empty one returns an empty list.
            if (assetsToRender == null)
            {
                throw new ArgumentNullException("assetsToRender");
            }

            var result = new List<T>();

            foreach (ExternalReference externalReference in externalReferences)
            {
                T asset = assetsToRender.FirstOrDefault(x => x.Name.Equals(externalReference.Name, StringComparison.InvariantCultureIgnoreCase));
                if (asset != null)
                {
                    itemRenderer(target, externalReference.Path);
                    result.Add(asset);
                }
            }

            return result;
        }
    }
}
