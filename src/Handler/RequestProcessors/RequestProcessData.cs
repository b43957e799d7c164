/*
 * Carries one request's context and the list of assets that the request processors read and update
 * in turn.
 */
using System.Collections.Generic;
using System.Web;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class RequestProcessData
    {
        public RequestProcessData()
        {
            RequestedPhysicalFiles = new List<RequestedAsset>();
        }

        public HttpContextBase HttpContext { get; set; }

        public List<RequestedAsset> RequestedPhysicalFiles {get;set;}

        /// <summary>
        /// True only for an exact ordinal match with the script content type; this throws if
        /// HttpContext was never set.
        /// </summary>
        public bool IsScriptsRequested { get { return string.Equals(HttpContext.Response.ContentType, ContentTypeProcessor.ContentTypes.JS); } }
    }

    public class RequestedAsset
    {
        public RequestedAsset(string fileName)
        {
            PhysicalFilePath = fileName;
        }

        public string PhysicalFilePath { get; set; }
        public string FileContents { get; set; }
        /// <summary>
        /// Set when the contents were already written from the cache, so the writer and URL-fixing
        /// processors skip the asset.
        /// </summary>
        public bool IsRendered { get; set; }
    }
}
