/*
 * Reads the AssetsOptimizer configuration section for script, style and common options, and
 * reports whether the current request runs with debugging enabled.
 */
using System.Configuration;
using System.Web;

namespace AssetsOptimizer.Configuration.Impl
{
    public class SettingsRepository : ISettingsRepository
    {
        private const string SectionName = "AssetsOptimizer";

        /// <summary>
        /// Reads HttpContext.Current, so it needs a current request.
        /// </summary>
        public bool IsDebug
        {
            get
            {
                return HttpContext.Current.IsDebuggingEnabled;
            }
        }

        public ScriptsConfig GetScriptsConfig()
        {
            return GetConfigSection().Scripts;
        }

        public StylesConfig GetStylesConfig()
        {
            return GetConfigSection().Styles;
        }

        public AssetsOptimizerSection GetCommon()
        {
            return GetConfigSection();
        }

        /// <summary>
        /// Looks the section up on each call. A section that is missing or of another type throws
        /// InvalidConfigurationException instead of returning null.
        /// </summary>
        private static AssetsOptimizerSection GetConfigSection()
        {
            var section = ConfigurationManager.GetSection(SectionName) as AssetsOptimizerSection;

            if (section == null)
            {
                var message = string.Format("Required configuration section named {0} was not found", SectionName);
                throw new InvalidConfigurationException(message);
            }

            return section;
        }
    }
}
