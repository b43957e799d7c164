/*
 * Contract that builds a server path from a relative path and the path it is relative to.
 */
namespace AssetsOptimizer.Core
{
    public interface IWebApplication
    {
        string BuildServerPath(string relativePath, string relativeTo);
    }
}
