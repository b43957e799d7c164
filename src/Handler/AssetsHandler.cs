/*
 * HTTP handler that serves asset bundle requests by running a fixed chain of request processors
 * over one shared data object. A request is handled only when its route data holds a files value;
 * otherwise no processor runs. The processors run in list order, and each receives the same
 * RequestProcessData, which starts with only the HTTP context. The order of the list is therefore
 * the order of the work.
 */
namespace AssetsOptimizer.Handler
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    using AssetsOptimizer.Configuration;
    using AssetsOptimizer.Configuration.Impl;
    using AssetsOptimizer.Core;
    using AssetsOptimizer.Core.Impl;
    using AssetsOptimizer.Handler.RequestProcessors;

    using System.Web.UI;

    public class AssetsHandler : IHttpHandler
    {
        private readonly List<IRequestProcessor> processors;

        /// <summary>
        /// The default constructor wires concrete implementations and gives the URL resolver a new
        /// Control, so URLs resolve through that control's ResolveUrl.
        /// </summary>
        public AssetsHandler() : this(new SettingsRepository(), new YahooMinificationProvider(), new AssetsPathProvider(new SettingsRepository()), new CacheProvider(), new AspNetUrlResolver(new Control()), new WebApplication())
        {
            
        }

        public AssetsHandler(ISettingsRepository settings, IMinificationProvider minificationProvider, IAssetsPathProvider pathProvider, ICacheProvider cache, IUrlResolver resolver, IWebApplication webApplication)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (minificationProvider == null)
            {
                throw new ArgumentNullException("minificationProvider");
            }

            if (pathProvider == null)
            {
                throw new ArgumentNullException("pathProvider");
            }

            if (cache == null)
            {
                throw new ArgumentNullException("cache");
            }

            // The list is built once per handler instance and reused for every request it serves,
            // with the settings, path provider and cache shared among the processors given them.
            this.processors = new List<IRequestProcessor>
                                  {
                                      new HeadersProcessor(settings),
                                      new OutputCompressionProcessor(),
                                      new ContentTypeProcessor(settings, resolver), 
                                      new FileNamesProcessor(pathProvider), 
                                      new ServerCacheProcessor(cache),
                                      new MinificationProcessor(minificationProvider),
                                      new FixStyleUrlsProcessor(resolver, webApplication),
                                      new FileWriterProcessor(cache)
                                  };
        }

        public void ProcessRequest(HttpContext context)
        {
            this.ProcessRequest(new HttpContextWrapper(context));
            
        }

        public void ProcessRequest(HttpContextBase context)
        {
            // Requests without a files route value pass through with no processor run.
            if (context.Request.RequestContext.RouteData.Values["files"] != null)
            {
                var processData = new RequestProcessData
                {
                    HttpContext = context
                };

                foreach (IRequestProcessor processor in processors)
                {
                    processor.Process(processData);
                }
            }
        }

        /// <summary>
        /// Marked reusable, so one instance and its processor list may serve many requests, while
        /// each request gets its own process data.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

    }
}
