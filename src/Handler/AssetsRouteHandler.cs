/*
 * Routing hook that returns a new AssetsHandler for each matched asset request.
 */
using System.Web;
using System.Web.Routing;

namespace AssetsOptimizer.Handler
{
    public class AssetsRouteHandler : IRouteHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new AssetsHandler();
        }
    }
}
