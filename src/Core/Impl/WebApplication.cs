/*
 * Builds an app-relative path for a file that is referenced relative to another file, given that
 * other file's physical path.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;
    using System.IO;

    using System.Web;

    public class WebApplication : IWebApplication
    {
        private readonly HttpContextBase httpContext;

        public WebApplication(): this(new HttpContextWrapper(HttpContext.Current))
        {

        }

        public WebApplication(HttpContextBase httpContext)
        {
            if (httpContext == null)
            {
                throw new ArgumentNullException("httpContext");
            }

            this.httpContext = httpContext;
        }

        /// <summary>
        /// Example: with an application root of "C:\site" and relativeTo "C:\site\css\main.css",
        /// removing the root and swapping backslashes gives "/css/main.css", then "~/css/main.css".
        /// Removing the file name leaves "~/css/", and relativePath "img/a.png" then gives
        /// "~/css/img/a.png".
        /// </summary>
        public string BuildServerPath(string relativePath, string relativeTo)
        {
            // clean relativeTo from root path
            string serverPath = httpContext.Server.MapPath("~");
            string relative = relativeTo.Replace(serverPath, "").Replace("\\", "/");
            if (!relative.StartsWith("/"))
            {
                relative = "/" + relative;
            }

            // relative route to relativeTo directory
            var applicationPath = string.Format("~{0}", relative);
            // Removing the file name keeps the trailing slash, so relativePath is appended
            // directly.
            var relativeDirectory = applicationPath.Replace(Path.GetFileName(applicationPath), "");
            return relativeDirectory + relativePath;
        }
    }
}
