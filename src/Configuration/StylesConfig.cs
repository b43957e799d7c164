namespace AssetsOptimizer.Configuration
{
    using System.Configuration;

    public class StylesConfig : BaseAssetConfig
    {
    }
}
