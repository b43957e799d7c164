/*
 * Contract that turns a relative URL string into a resolved URL string.
 */
namespace AssetsOptimizer.Core
{
    public interface IUrlResolver
    {
        string ResolveUrl(string relativeUrl);
    }
}
