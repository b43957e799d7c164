/*
 * Exposes the debug flag and the scripts, styles and common configuration sections that the
 * optimizer reads.
 */
namespace AssetsOptimizer.Configuration
{
    public interface ISettingsRepository
    {
        bool IsDebug { get; }
        ScriptsConfig GetScriptsConfig();
        StylesConfig GetStylesConfig();
        AssetsOptimizerSection GetCommon();
    }
}
