/*
 * Adds public client and proxy caching headers to the response, with the lifetime in days taken
 * from the common settings.
 */
using System;
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class HeadersProcessor : IRequestProcessor
    {
        private readonly ISettingsRepository settings;

        public HeadersProcessor(ISettingsRepository settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            this.settings = settings;
        }

        public void Process(RequestProcessData data)
        {
            // One duration feeds both headers so Expires and max-age agree. For example, 30 days
            // gives max-age 2592000 seconds.
            var cacheDuration = settings.GetCommon().CacheDuration;

            data.HttpContext.Response.Cache.SetExpires(SystemDateTime.Now().AddDays(cacheDuration));
            data.HttpContext.Response.Cache.SetMaxAge(TimeSpan.FromDays(cacheDuration));
            data.HttpContext.Response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
        }
    }
}
