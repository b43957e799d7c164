/*
 * Page control that gathers scripts and styles from its own markup, from code calls and from
 * registered proxies, then writes them out as markup. Only one may exist per page; it records
 * itself in Page.Items so that proxies can find it. At render time it merges the assets, removes
 * duplicates and registers them into storage, then sorts and renders styles before scripts. The
 * renderer is chosen once, in the constructor, from the debug setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Configuration.Impl;
using AssetsOptimizer.Core;
using AssetsOptimizer.Core.Impl;
using AssetsOptimizer.Web.Data;

namespace AssetsOptimizer.Web
{
    /// <summary>
    /// ParseChildren(true) makes inner markup elements parse as properties, here the Scripts and
    /// Styles collections.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class AssetsManager : Control
    {
        private ScriptsCollection scripts;
        private StylesCollection styles;
        private readonly HashSet<AssetsManagerProxy> proxies;
        private readonly ISettingsRepository settings;
        private readonly IAssetsPathProvider pathProvider;
        private readonly IAssetsStorage storage;
        private readonly IAssetRegistrar assetRegistrar;
        private readonly IAssetsRenderer renderer;

        /// <summary>
        /// Default wiring used when the control is declared in markup; it builds two separate
        /// SettingsRepository instances.
        /// </summary>
        public AssetsManager()
            : this(                new SettingsRepository(),
                                    new AssetsPathProvider(new SettingsRepository()),
                                    new ClientCacheParamProvider(new FileSignatureProvider(), new CacheProvider()),
                                    new AssetsStorage())
        {
            
        }

        public AssetsManager(ISettingsRepository settings,
                             IAssetsPathProvider pathProvider,
                             IClientCacheParamProvider clientCacheParamProvider,
                             IAssetsStorage storage)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (pathProvider == null)
            {
                throw new ArgumentNullException("pathProvider");
            }

            if (clientCacheParamProvider == null)
            {
                throw new ArgumentNullException("clientCacheParamProvider");
            }

            if (storage == null)
            {
                throw new ArgumentNullException("storage");
            }

            this.settings = settings;
            // The registrar writes into the same storage that Render later reads through GetAll.
            assetRegistrar = new AssetRegistrar(storage);
            this.pathProvider = pathProvider;
            this.storage = storage;

            proxies = new HashSet<AssetsManagerProxy>();

            // The release renderer gets the cache parameter provider and a URL resolver bound to
            // this control; the debug renderer uses only the settings and the path provider.
            renderer = !settings.IsDebug
                               ? (IAssetsRenderer)new ReleaseRenderer(pathProvider, settings,
                                                                      clientCacheParamProvider, new AspNetUrlResolver(this))
                               : new DebugRenderer(this.settings, this.pathProvider);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Example: a second manager on the same page finds the first manager's entry and
            // throws during its own init.
            if (Page.Items[typeof(AssetsManager)] != null)
            {
                throw new InvalidOperationException("Only one " + typeof(AssetsManager).Name + " is allowed per page");
            }

            Page.Items[typeof(AssetsManager)] = this;
        }

        /// <summary>
        /// Inner elements that are neither Script nor Style are ignored.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is Script)
            {
                Scripts.Add((Script)obj);
            }
            else if (obj is Style)
            {
                Styles.Add((Style)obj);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            var proxyRegistrations = GetProxyRegistrations();
            // Order before deduplication is page styles, proxy styles, page scripts, then proxy
            // scripts; Distinct keeps the first of any equal assets, so a page asset wins over a
            // proxy asset of the same type and name.
            IEnumerable<Asset> assets = Styles.Concat(proxyRegistrations.Item2)
                                              .Concat<Asset>(Scripts)
                                              .Concat(proxyRegistrations.Item1)
                                              .Distinct();

            foreach (Asset asset in assets)
            {
                assetRegistrar.Register(asset);
            }

            // Rendering reads everything in storage, filtered by type, not only the assets
            // registered just above.
            var sorter = new AssetsSorter();
            var storageData = storage.GetAll();
            // Styles are always written before scripts.
            writer.Write(renderer.Render(sorter.Sort(storageData.OfType<Style>())));
            writer.Write(renderer.Render(sorter.Sort(storageData.OfType<Script>())));
        }

        /// <summary>
        /// Builds lazy concatenations across all proxies, which are enumerated only when Render
        /// iterates them.
        /// </summary>
        private Tuple<IEnumerable<Script>, IEnumerable<Style>> GetProxyRegistrations()
        {
            IEnumerable<Script> scriptProxyRegistrations = Enumerable.Empty<Script>();
            IEnumerable<Style> styleProxyRegistrations = Enumerable.Empty<Style>();

            foreach (AssetsManagerProxy proxy in proxies)
            {
                scriptProxyRegistrations = scriptProxyRegistrations.Concat(proxy.Scripts);
                styleProxyRegistrations = styleProxyRegistrations.Concat(proxy.Styles);
            }

            return new Tuple<IEnumerable<Script>, IEnumerable<Style>>(scriptProxyRegistrations, styleProxyRegistrations);
        }

        /// <summary>
        /// Returns null when no manager has run OnInit on this page.
        /// </summary>
        internal static AssetsManager GetCurrent(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            return page.Items[typeof(AssetsManager)] as AssetsManager;
        }

        /// <summary>
        /// Calling this after the control has already initialized throws, because the page entry is
        /// already set.
        /// </summary>
        internal void RaiseInit()
        {
            OnInit(EventArgs.Empty);
        }

        internal void RegisterProxy(AssetsManagerProxy proxy)
        {
            // The HashSet keeps a proxy from being added twice; proxies register in OnLoad, which
            // runs before Render, so their assets are included.
            proxies.Add(proxy);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual ScriptsCollection Scripts
        {
            // Created lazily on first access, so this getter never returns null.
            get { return scripts ?? (scripts = new ScriptsCollection()); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual StylesCollection Styles
        {
            get { return styles ?? (styles = new StylesCollection()); }
        }

        /// <summary>
        /// The name passes through the Asset constructor, so a trailing .js or .css is stripped.
        /// </summary>
        public virtual void AddScript(string scriptToAdd)
        {
            Scripts.Add(new Script(scriptToAdd));
        }

        public virtual void AddStyle(string styleToAdd)
        {
            Styles.Add(new Style(styleToAdd));
        }
    }
}
