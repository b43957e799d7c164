/*
 * Renders each asset as its own tag for debugging, with no bundling. Styles are written before
 * scripts. An asset whose name appears among the external references points to that configured
 * path. Any other asset points to the local URL from the path provider.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using AssetsOptimizer.Configuration;
    using AssetsOptimizer.Configuration.Impl;
    using AssetsOptimizer.Web;

    public class DebugRenderer : BaseRenderer, IAssetsRenderer
    {
        private readonly IAssetsPathProvider pathProvider;

        /// <summary>
        /// Uses a new SettingsRepository, so the configuration section must exist.
        /// </summary>
        public DebugRenderer(IAssetsPathProvider pathProvider) : this(new SettingsRepository(), pathProvider)
        {

        }

        public DebugRenderer(ISettingsRepository settingsRepository, IAssetsPathProvider pathProvider) : base(settingsRepository)
        {
            if (settingsRepository == null)
            {
                throw new ArgumentNullException("settingsRepository");
            }

            if (pathProvider == null)
            {
                throw new ArgumentNullException("pathProvider");
            }

            this.pathProvider = pathProvider;
        }

        public string Render<T>(ICollection<T> assets) where T : Asset
        {
            var target = new StringBuilder();
            // Filtering by type lets one call take a list of styles, of scripts or a mix, keeping
            // the given order within each kind.
            IEnumerable<Web.Style> stylesToRender = assets.OfType<Web.Style>();

            foreach (var style in stylesToRender)
            {
                // External entries are matched by name ignoring case; a style named "Theme" with
                // an external entry "theme" renders that entry's path.
                string href = IsExternal(style)
                                     ? ExternalStyles.Get(style.Name).Path
                                     : pathProvider.BuildStylePath(style);
                this.RenderStyle(target, href);
            }

            IEnumerable<Web.Script> scriptsToRender = assets.OfType<Web.Script>();
            foreach (var script in scriptsToRender)
            {
                string src = IsExternal(script)
                                     ? ExternalScripts.Get(script.Name).Path
                                     : pathProvider.BuildScriptPath(script);
                this.RenderScript(target, src);
            }

            return target.ToString();
        }

        /// <summary>
        /// Looks the name up in the script references for scripts and in the style references for
        /// any other asset.
        /// </summary>
        protected bool IsExternal(Asset asset)
        {
            return (asset is Web.Script ? ExternalScripts : ExternalStyles).Get(asset.Name) != null;
        }
    }
}
