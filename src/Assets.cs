/*
 * Static entry point that registers scripts and styles for the current request and renders them as
 * HTML. Script and Style each create an asset and pass it to a new registrar, which strips the
 * extension and adds it to request-scoped storage. They then return the asset for chaining. Render
 * sorts everything stored by SortOrder, writes all styles before all scripts, and picks the debug
 * or release renderer from the request's debugging flag.
 */
namespace AssetsOptimizer
{
    using System;
    using System.Linq;
    using System.Web;

    using AssetsOptimizer.Configuration.Impl;
    using AssetsOptimizer.Core;
    using AssetsOptimizer.Core.Impl;
    using AssetsOptimizer.Web;

    public static class Assets
    {
        /// <summary>
        /// Swappable factory fields; each call builds a new registrar over new storage, and those
        /// storage objects still share the list kept in the request's Items.
        /// </summary>
        internal static Func<IAssetRegistrar> AssetsRegistrar = () => new AssetRegistrar(Storage());

        internal static Func<IAssetsStorage> Storage = () => new AssetsStorage();

        public static Script Script(string name)
        {
            var script = new Script(name);
            AssetsRegistrar().Register(script);
            return script;
        }

        public static Style Style(string name)
        {
            var style = new Style(name);
            AssetsRegistrar().Register(style);
            return style;
        }

        public static IHtmlString Render()
        {
            var renderer = GetRenderer();
            var sorter = new AssetsSorter();
            var sortedAssets = sorter.Sort(Storage().GetAll());

            // Styles always come before scripts whatever their sort order; OfType keeps the sorted
            // order within each kind.
            var content = renderer.Render(sortedAssets.OfType<Style>().ToList())
                          +
                          renderer.Render(sortedAssets.OfType<Script>().ToList());

            return new HtmlString(content);
        }

        private static IAssetsRenderer GetRenderer()
        {
            var repository = new SettingsRepository();
            if (repository.IsDebug)
            {
                return new DebugRenderer(new AssetsPathProvider(repository));
            }

            var clientCache = new ClientCacheParamProvider(new FileSignatureProvider(), new CacheProvider());
            return new ReleaseRenderer(new AssetsPathProvider(repository), repository, clientCache, new AspNetUrlResolver());
        }
    }
}
