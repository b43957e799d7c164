/*
 * End-to-end checks against the running example site, shared through one ExampleSite fixture. They
 * collect the src and href URLs a page renders and compare them with expected bundle URLs, whose
 * last segment is the SHA-1 hex of the bundled files' concatenated text. They also fetch bundles
 * to check minification, headers, URL rewriting, compression, refusal of parent folders and
 * rebuilding after an edit. Expected hashes are computed from the files at test time, so they
 * follow changes made to the shared copy by an earlier test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace AssetsOptimizer.Tests
{
    public class ExampleSiteTests : IClassFixture<ExampleSite>
    {
        private readonly ExampleSite site;

        public ExampleSiteTests(ExampleSite site)
        {
            this.site = site;
        }

        [Fact]
        public void DefaultPageRendersOneTagPerBundleAndTheExternalPath()
        {
            string[] urls = Urls(site.GetText("/Default.aspx"));

            // Expected order: the style bundle, the external jQuery path with no hash, the
            // comma-joined script bundle where %7c ("|") joins folder and file, as libs|menu for
            // scripts/libs/menu.js, then the forms bundle.
            Assert.Equal(new[] { "/styles/site/" + Hash("styles/site.css"), "/vendor/jquery.js", "/scripts/app,libs%7cmenu,widgets/" + Hash("scripts/app.js", "scripts/libs/menu.js", "scripts/widgets.js"), "/scripts/forms/" + Hash("scripts/forms.js") }, urls);
        }

        [Fact]
        public void HelpersPageRendersInSortOrderGroupedByComponent()
        {
            string[] urls = Urls(site.GetText("/Helpers.aspx"));

            // Only the part up to the last slash is compared, so hashes are ignored; urls[1] is
            // the combined script bundle.
            Assert.Equal(new[] { "/styles/site/", "/scripts/app,libs%7cmenu,widgets/", "/scripts/forms/" }, urls.Select(url => url.Substring(0, url.LastIndexOf('/') + 1)));
            Assert.Contains("function toggleMenu(", site.GetText(urls[1]));
        }

        [Fact]
        public async Task ScriptBundleAnswersTheFilesMinifiedWithCacheHeaders()
        {
            // The last segment is "any" rather than a hash, and the bundle is still served.
            var response = site.Get("/scripts/app,libs%7cmenu,widgets/any");
            string body = await response.Content.ReadAsStringAsync();

            Assert.Equal("application/x-javascript", response.Content.Headers.ContentType.MediaType);
            Assert.Equal(TimeSpan.FromDays(7), response.Headers.CacheControl.MaxAge);
            Assert.InRange(response.Content.Headers.Expires.Value - DateTimeOffset.UtcNow, TimeSpan.FromDays(6.9), TimeSpan.FromDays(7));
            // Function order must follow the file order in the URL; having no // and no four-space
            // run shows comments and indentation were removed.
            Assert.True(body.IndexOf("function greet(") < body.IndexOf("function toggleMenu(") && body.IndexOf("function toggleMenu(") < body.IndexOf("function countWidgets("));
            Assert.DoesNotContain("//", body);
            Assert.DoesNotContain("    ", body);
        }

        [Fact]
        public async Task StyleBundleRewritesRelativeAndRootedUrls()
        {
            var response = site.Get("/styles/site/any");
            string body = await response.Content.ReadAsStringAsync();

            Assert.Equal("text/css", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("url(/images/back.png)", body);
            Assert.Contains("url('/images/title.png')", body);
            Assert.Contains("url(\"https://example.org/logo.png\")", body);
        }

        [Theory]
        [InlineData("gzip")]
        [InlineData("deflate")]
        public async Task BundleIsCompressedOnRequest(string encoding)
        {
            var response = site.Get("/styles/site/any", encoding);
            Stream compressed = await response.Content.ReadAsStreamAsync();
            // The client does not decompress, so the matching decoder unpacks the body, which is
            // then compared with an unencoded fetch.
            Stream plain = encoding == "gzip" ? (Stream)new GZipStream(compressed, CompressionMode.Decompress) : new DeflateStream(compressed, CompressionMode.Decompress);

            Assert.Equal(encoding, response.Content.Headers.ContentEncoding.Single());
            Assert.Equal(site.GetText("/styles/site/any").TrimEnd(), new StreamReader(plain).ReadToEnd().TrimEnd());
        }

        [Fact]
        public void BundleNamingAParentFolderIsRefused()
        {
            // Decoded, the name is ..|scripts|app, which steps out of the scripts folder; the
            // server must answer 400.
            Assert.Equal(HttpStatusCode.BadRequest, site.Get("/scripts/..%7cscripts%7capp/any").StatusCode);
        }

        [Fact]
        public void EditingAScriptChangesItsHashAndBundleInItsPlace()
        {
            string before = Urls(site.GetText("/Default.aspx"))[2];
            site.GetText(before);
            // This edit stays in the shared copy; menu.js still defines toggleMenu, which the
            // helpers test looks for.
            File.WriteAllText(Path.Combine(site.Root, "scripts/libs/menu.js"), "function toggleMenu(menu) { return menu.isEdited; }");

            string after = before;
            // Polls up to 50 times at 200 ms, about ten seconds, until the page shows a new URL.
            for (int i = 0; i < 50 && after == before; i++)
            {
                Thread.Sleep(200);
                after = Urls(site.GetText("/Default.aspx"))[2];
            }

            string body = site.GetText(after);
            Assert.Equal("/scripts/app,libs%7cmenu,widgets/" + Hash("scripts/app.js", "scripts/libs/menu.js", "scripts/widgets.js"), after);
            // The edited text must sit between the app.js and widgets.js code, so menu.js keeps
            // its place in the bundle.
            Assert.True(body.IndexOf("function greet(") < body.IndexOf(".isEdited") && body.IndexOf(".isEdited") < body.IndexOf("function countWidgets("));
        }

        private static string[] Urls(string page)
        {
            return Regex.Matches(page, "(?:src|href)=\"([^\"]+)\"").Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
        }

        private string Hash(params string[] files)
        {
            string contents = string.Concat(files.Select(file => File.ReadAllText(Path.Combine(site.Root, file))));
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(contents)).Select(b => b.ToString("x2")));
            }
        }
    }
}
