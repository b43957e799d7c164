/*
 * Turns the "files" route value into physical paths for the requested scripts or styles, choosing
 * between them by the response content type set earlier. Pipe characters become slashes, the text
 * is URL-decoded and then split on commas. Any name that could leave the asset folder fails the
 * whole request with status 400. The resulting RequestedAsset list replaces
 * data.RequestedPhysicalFiles for the processors that run after this one.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class FileNamesProcessor : IRequestProcessor
    {
        private const string Separator = ",";
        private readonly IAssetsPathProvider pathProvider;

        public FileNamesProcessor(IAssetsPathProvider pathProvider)
        {
            if (pathProvider == null)
            {
                throw new ArgumentNullException("pathProvider");
            }

            this.pathProvider = pathProvider;
        }

        public void Process(RequestProcessData data)
        {
            bool isScript;

            // The content type must already be set when this runs; any type other than the script
            // or style type throws.
            if (data.HttpContext.Response.ContentType == ContentTypeProcessor.ContentTypes.JS)
            {
                isScript = true;
            }
            else if (data.HttpContext.Response.ContentType == ContentTypeProcessor.ContentTypes.CSS)
            {
                isScript = false;
            }
            else
            {
                throw new InvalidOperationException();
            }

            var filesObj = data.HttpContext.Request.RequestContext.RouteData.Values["files"];
            // Without a route value, the list created by the RequestProcessData constructor stays
            // empty.
            if (filesObj != null)
            {
                // Example: "lib|jquery.js,app.js" becomes "lib/jquery.js,app.js" before URL
                // decoding and splitting.
                var filesString = HttpUtility.UrlDecode(filesObj.ToString().Replace("|", "/"));
                // Empty entries are dropped, so "a.js,,b.js" yields two names.
                string[] files = filesString.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
                if (!files.All(StaysWithinAssetFolder))
                {
                    throw new HttpException(400, "Bad Request");
                }

                var requestedFiles = files.Select(requestedFile => isScript
                                                                        ? pathProvider.GetScriptPhysicalPath(requestedFile)
                                                                        : pathProvider.GetStylePhysicalPath(requestedFile))
                    .ToList();

                data.RequestedPhysicalFiles = requestedFiles.Select(fn => new RequestedAsset(fn)).ToList();
            }
        }

        /// <summary>
        /// Rejects a name that contains invalid path characters, that is rooted, or that has any
        /// "/" or "\" segment equal to ".." after trimming; "css/../x.css" fails, while
        /// "css/x..css" passes.
        /// </summary>
        private static bool StaysWithinAssetFolder(string fileName)
        {
            if (fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(fileName))
            {
                return false;
            }

            return fileName.Split('/', '\\').All(segment => segment.Trim() != "..");
        }
    }
}
