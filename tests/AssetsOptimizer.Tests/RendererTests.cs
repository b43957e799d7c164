/*
 * Unit tests for rendering without a server. DebugRenderer gets fake settings that always report
 * debug mode and a fake path provider that builds fixed /scripts and /styles URLs, and it must
 * emit one tag per asset. A real SettingsRepository is checked to throw when its configuration
 * section is absent.
 */
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Configuration.Impl;
using AssetsOptimizer.Core;
using AssetsOptimizer.Core.Impl;
using AssetsOptimizer.Web;
using Xunit;

namespace AssetsOptimizer.Tests
{
    public class RendererTests
    {
        [Fact]
        public void DebugRendererWritesOneTagPerFileAndExternalsAtTheirPath()
        {
            var settings = new FakeSettings();
            settings.Scripts.External.Add(new ExternalReference("jquery", "/vendor/jquery.js"));
            var renderer = new DebugRenderer(settings, new FakePathProvider());

            // Tags follow the input order; jquery is registered as an external for scripts only,
            // so Style("jquery.css") still renders as an ordinary style.
            string tags = renderer.Render(new Asset[] { new Style("site.css"), new Style("jquery.css"), new Script("jquery"), new Script("libs/menu.js") });

            // Carriage returns are removed so the check holds whatever line ending the renderer
            // writes.
            Assert.Equal("<link href=\"/styles/site.css\" rel=\"stylesheet\" type=\"text/css\" />\n"
                         + "<link href=\"/styles/jquery.css\" rel=\"stylesheet\" type=\"text/css\" />\n"
                         + "<script src=\"/vendor/jquery.js\" type=\"text/javascript\"></script>\n"
                         + "<script src=\"/scripts/libs/menu.js\" type=\"text/javascript\"></script>\n", tags.Replace("\r", ""));
        }

        [Fact]
        public void SettingsWithoutTheSectionThrow()
        {
            // The real repository is used; with no section configured for the test process,
            // reading the scripts settings must throw.
            Assert.Throws<InvalidConfigurationException>(() => new SettingsRepository().GetScriptsConfig());
        }

        private class FakeSettings : ISettingsRepository
        {
            /// <summary>
            /// Public fields so a test can add external references before building the renderer.
            /// </summary>
            public readonly ScriptsConfig Scripts = new ScriptsConfig { Path = "~/scripts" };
            public readonly StylesConfig Styles = new StylesConfig { Path = "~/styles" };

            public bool IsDebug
            {
                get { return true; }
            }

            public ScriptsConfig GetScriptsConfig()
            {
                return Scripts;
            }

            public StylesConfig GetStylesConfig()
            {
                return Styles;
            }

            public AssetsOptimizerSection GetCommon()
            {
                return null;
            }
        }

        private class FakePathProvider : IAssetsPathProvider
        {
            public string BuildScriptPath(Script script)
            {
                return "/scripts/" + script.Name + ".js";
            }

            public string BuildStylePath(Style style)
            {
                return "/styles/" + style.Name + ".css";
            }

            /// <summary>
            /// The physical path lookups return null, and the render test still passes with them.
            /// </summary>
            public string GetScriptPhysicalPath(string fileName)
            {
                return null;
            }

            public string GetStylePhysicalPath(string fileName)
            {
                return null;
            }

            public string GetPhysicalPath<T>(string fileName) where T : Asset
            {
                return null;
            }
        }
    }
}
