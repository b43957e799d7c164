/*
 * Turns app-relative URLs into absolute ones, through a given control when one is supplied and
 * otherwise through VirtualPathUtility.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;

    using System.Web;
    using System.Web.UI;

    public class AspNetUrlResolver : IUrlResolver
    {
        private readonly Control control;

        public AspNetUrlResolver()
        {
            
        }

        public AspNetUrlResolver(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }

            this.control = control;
        }

        /// <summary>
        /// Without a control, VirtualPathUtility.ToAbsolute handles the path, so "~/css" becomes
        /// "/app/css" for an app at /app.
        /// </summary>
        public string ResolveUrl(string relativeUrl)
        {
            if (control != null)
            {
                return control.ResolveUrl(relativeUrl);
            }

            return VirtualPathUtility.ToAbsolute(relativeUrl);
        }
    }
}
