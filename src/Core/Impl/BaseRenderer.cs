/*
 * Shared base for renderers. It loads the external script and style references from settings once,
 * at construction, and writes single link or script tags into a caller's StringBuilder. Each tag
 * is followed by a newline.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System;
    using System.Text;

    using AssetsOptimizer.Configuration;

    public abstract class BaseRenderer
    {
        /// <summary>
        /// {0} takes the URL as given and {1} takes the line break.
        /// </summary>
        private const string ScriptTemplate = "<script src=\"{0}\" type=\"text/javascript\"></script>{1}";

        private const string StyleTemplate = "<link href=\"{0}\" rel=\"stylesheet\" type=\"text/css\" />{1}";

        protected readonly ISettingsRepository settingsRepository;

        protected readonly ExternalReferences ExternalStyles;

        protected readonly ExternalReferences ExternalScripts;

        /// <summary>
        /// Reading settings here means a missing configuration section throws when the renderer is
        /// built, not when it renders.
        /// </summary>
        protected BaseRenderer(ISettingsRepository settingsRepository)
        {
            if (settingsRepository == null)
            {
                throw new ArgumentNullException("settingsRepository");
            }

            this.settingsRepository = settingsRepository;
            this.ExternalStyles = this.settingsRepository.GetStylesConfig().External;
            this.ExternalScripts = this.settingsRepository.GetScriptsConfig().External;
        }

        protected void RenderStyle(StringBuilder target, string href)
        {
            target.AppendFormat(StyleTemplate, href, Environment.NewLine);
        }

        protected void RenderScript(StringBuilder target, string src)
        {
            target.AppendFormat(ScriptTemplate, src, Environment.NewLine);
        }
    }
}
