/*
 * Builds URLs and server file paths for scripts and styles from the configured base paths. Each
 * build method adds a trailing slash to the configured path if needed, appends the asset name and
 * extension, and turns the result into an app-absolute URL. The physical path methods build that
 * URL and map it to disk through the request's server utility. GetPhysicalPath picks one of them
 * from the generic type.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;

    using AssetsOptimizer.Configuration;
    using AssetsOptimizer.Web;

    using System.Web;

    public class AssetsPathProvider : IAssetsPathProvider
    {
        private readonly ISettingsRepository settings;

        private readonly HttpContextBase httpContext;

        /// <summary>
        /// Chains to the two-argument constructor with the current request's context, so it can
        /// only be created during a request.
        /// </summary>
        public AssetsPathProvider(ISettingsRepository settings) : this(settings, new HttpContextWrapper(HttpContext.Current))
        {
            this.settings = settings;
        }

        /// <summary>
        /// Swappable field that maps an app-relative path to an absolute URL; by default it uses
        /// VirtualPathUtility.ToAbsolute.
        /// </summary>
        internal Func<string, string> ToAppAbsolute = (relativePath) => VirtualPathUtility.ToAbsolute(relativePath);

        public AssetsPathProvider(ISettingsRepository settings, HttpContextBase httpContext)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (httpContext == null)
            {
                throw new ArgumentNullException("httpContext");
            }

            this.settings = settings;
            this.httpContext = httpContext;
        }

        /// <summary>
        /// Example: path "~/Scripts" and name "lib/app" give "~/Scripts/lib/app.js", which becomes
        /// "/Scripts/lib/app.js" for an app at the site root.
        /// </summary>
        public string BuildScriptPath(Script script)
        {
            string path = FixEndingSlash(settings.GetScriptsConfig().Path);
            path = path + script.Name + ".js";
            return ToAppAbsolute(path);
        }

        public string BuildStylePath(Style style)
        {
            var path = FixEndingSlash(settings.GetStylesConfig().Path) + style.Name + ".css";
            return ToAppAbsolute(path);
        }

        /// <summary>
        /// The file name is wrapped in a new Script so the same URL rules apply before
        /// Server.MapPath maps the URL to disk.
        /// </summary>
        public string GetScriptPhysicalPath(string fileName)
        {
            string src = BuildScriptPath(new Script(fileName));
            return httpContext.Server.MapPath(src);
        }

        public string GetStylePhysicalPath(string fileName)
        {
            string href = BuildStylePath(new Style(fileName));
            return httpContext.Server.MapPath(href);
        }

        /// <summary>
        /// Only Script and Style are accepted; any other asset type throws
        /// InvalidOperationException.
        /// </summary>
        public string GetPhysicalPath<T>(string fileName) where T : Asset
        {
            if (typeof(T) == typeof(Script))
            {
                return this.GetScriptPhysicalPath(fileName);
            }

            if (typeof(T) == typeof(Style))
            {
                return this.GetStylePhysicalPath(fileName);
            }

            throw new InvalidOperationException("GetPhysicalPath called for unknown asset type");
        }

        /// <summary>
        /// Adds a slash only when one is missing, so "~/js" and "~/js/" both give "~/js/".
        /// </summary>
        private string FixEndingSlash(string path)
        {
            if (path.EndsWith("/"))
            {
                return path;
            }

            return path + "/";
        }
    }
}
