/*
 * Style settings, with every member inherited from the shared asset config base.
 */
namespace AssetsOptimizer.Configuration
{
    public class StylesConfig : BaseAssetConfig
    {
    }
}
