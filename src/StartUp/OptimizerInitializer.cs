/*
 * Registers the scripts and styles asset routes at application start, using the configured paths.
 */
using System.Web.Routing;
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Configuration.Impl;
using AssetsOptimizer.Handler;

namespace AssetsOptimizer.StartUp
{
    public class OptimizerInitializer
    {
        private static ISettingsRepository settings;

        public static ISettingsRepository Settings
        {
            // A SettingsRepository is created lazily on first read. Assign a different repository
            // before RegisterRoutes runs, because that method reads these settings.
            get { return settings ?? (settings = new SettingsRepository()); }
            set { settings = value; }
        }

        public static void PreApplicationStart()
        {
            RegisterRoutes(RouteTable.Routes);
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            // Stripping "~/" and escaping the braces turns "~/scripts" into the template
            // "scripts/{files}/{hash}".
            var scriptTemplate = string.Format("{0}/{{files}}/{{hash}}", Settings.GetScriptsConfig().Path.Replace("~/", ""));
            var styleTemplate = string.Format("{0}/{{files}}/{{hash}}", Settings.GetStylesConfig().Path.Replace("~/", ""));
            // Inserting at index 0 places these routes ahead of all existing routes. The styles
            // route, inserted second, ends up first.
            routes.Insert(0, new Route(scriptTemplate, new AssetsRouteHandler()));
            routes.Insert(0, new Route(styleTemplate, new AssetsRouteHandler()));
        }
    }
}
