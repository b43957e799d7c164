/*
 * Rewrites the url(...) references in style contents so they resolve from the client. Each url
 * value in an asset not yet rendered is replaced in place. A path starting with "~" goes straight
 * to the URL resolver; any other path is first turned into a server path relative to the asset's
 * physical file. Values starting with http:, https:, data: or "//" are left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AssetsOptimizer.Core;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class FixStyleUrlsProcessor : IRequestProcessor
    {
        /// <summary>
        /// Captures the value between the parentheses, without the optional quotes or surrounding
        /// whitespace; the lazy match stops at the first closing parenthesis, and the spaces in the
        /// pattern are layout only because pattern whitespace is ignored.
        /// </summary>
        private static readonly Regex CssUrlRegex =
            new Regex(@"\b url \s* \( \s* ['""]? \s* (?<url>.*?) \s* ['""]? \s* \)", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

        private static readonly Regex AbsoluteUrlRegex = new Regex("^(https?:|data:|//)");
        private readonly IUrlResolver urlResolver;
        private readonly IWebApplication application;

        public FixStyleUrlsProcessor(IUrlResolver urlResolver, IWebApplication application)
        {
            if (urlResolver == null)
            {
                throw new ArgumentNullException("urlResolver");
            }

            if (application == null)
            {
                throw new ArgumentNullException("application");
            }

            this.urlResolver = urlResolver;
            this.application = application;
        }

        public void Process(RequestProcessData data)
        {
            foreach (var asset in data.RequestedPhysicalFiles.Where(x => !x.IsRendered))
            {
                var stringBuilder = new StringBuilder(asset.FileContents);

                // Matches come in descending index order, so replacing a later span never shifts
                // the indexes of earlier spans still to be replaced.
                foreach (var match in GetUrlsFromFile(asset))
                {
                    var captureGroup = match.Groups["url"];
                    var urlString = captureGroup.Value;
                    var clientPath = BuildClientPath(asset, urlString);

                    // Replaces only the captured value, keeping the url( prefix, the quotes and
                    // the closing parenthesis.
                    stringBuilder.Remove(captureGroup.Index, captureGroup.Length);
                    stringBuilder.Insert(captureGroup.Index, clientPath);
                }

                asset.FileContents = stringBuilder.ToString();
            }
        }

        private string BuildClientPath(RequestedAsset requestedAsset, string urlString)
        {
            string path;

            if (urlString.StartsWith("~"))
            {
                path = urlResolver.ResolveUrl(urlString);
            }
            else
            {
                var serverPath = application.BuildServerPath(urlString, requestedAsset.PhysicalFilePath);
                path = urlResolver.ResolveUrl(serverPath);
            }

            return path;
        }

        public IEnumerable<Match> GetUrlsFromFile(RequestedAsset asset)
        {
            // The absolute-URL check is anchored at the start of the captured value and is
            // case-sensitive.
            return from match in CssUrlRegex.Matches(asset.FileContents).Cast<Match>()
                   where !AbsoluteUrlRegex.IsMatch(match.Groups["url"].Value)
                   orderby match.Index descending
                   select match;
        }
    }
}
