/*
 * Sets the response Content-Type by comparing the raw request URL with the configured scripts and
 * styles paths. Both paths go through the URL resolver before the comparison.
 */
using System;
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class ContentTypeProcessor : IRequestProcessor
    {
        private readonly ISettingsRepository settingsRepository;
        private readonly IUrlResolver urlResolver;

        public ContentTypeProcessor(ISettingsRepository settingsRepository, IUrlResolver urlResolver)
        {
            if (settingsRepository == null)
            {
                throw new ArgumentNullException("settingsRepository");
            }

            if (urlResolver == null)
            {
                throw new ArgumentNullException("urlResolver");
            }

            this.settingsRepository = settingsRepository;
            this.urlResolver = urlResolver;
        }

        /// <summary>
        /// The scripts prefix is tested first, so a URL that matches both prefixes is typed as
        /// JavaScript. A URL that matches neither keeps text/plain.
        /// </summary>
        public void Process(RequestProcessData data)
        {
            string scriptsPath = settingsRepository.GetScriptsConfig().Path;

            // RawUrl includes any query string, but only its start is compared, so the query
            // string does not affect the result.
            string rawUrl = data.HttpContext.Request.RawUrl;
            string contentType = ContentTypes.ERROR;
            // The comparison is a case-insensitive prefix match. For example, if the resolved
            // prefix is /scripts, then /Scripts/a.js matches it.
            if (rawUrl.StartsWith(urlResolver.ResolveUrl(scriptsPath), StringComparison.InvariantCultureIgnoreCase))
            {
                contentType = ContentTypes.JS;
            }
            else if (rawUrl.StartsWith(urlResolver.ResolveUrl(settingsRepository.GetStylesConfig().Path), StringComparison.InvariantCultureIgnoreCase))
            {
                contentType = ContentTypes.CSS;
            }

            data.HttpContext.Response.ContentType = contentType;
        }

        internal static class ContentTypes
        {
            public const string CSS = "text/css";
            public const string ERROR = "text/plain";
            public const string JS = "application/x-javascript";
        }
    }
}
