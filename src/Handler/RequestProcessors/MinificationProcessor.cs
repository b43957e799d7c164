/*
 * Reads each requested file from disk and stores its minified text in FileContents. It uses the
 * script minifier when the response content type is the script type, and the style minifier
 * otherwise.
 */
using System;
using System.IO;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class MinificationProcessor : IRequestProcessor
    {
        private readonly IMinificationProvider minificationProvider;

        public MinificationProcessor(IMinificationProvider minificationProvider)
        {
            if (minificationProvider == null)
            {
                throw new ArgumentNullException("minificationProvider");
            }

            this.minificationProvider = minificationProvider;
        }

        public void Process(RequestProcessData data)
        {
            // Covers every requested file, including ones already marked rendered;
            // File.ReadAllText throws on a missing path and stops the remaining files.
            foreach (var requestedFile in data.RequestedPhysicalFiles)
            {
                var fileString = File.ReadAllText(requestedFile.PhysicalFilePath);
                var minifiedString = data.IsScriptsRequested
                                         ? minificationProvider.JsMinify(fileString)
                                         : minificationProvider.CssMinify(fileString);
                requestedFile.FileContents = minifiedString;
            }
        }
    }
}
