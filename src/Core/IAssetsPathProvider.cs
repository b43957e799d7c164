/*
 * Maps assets to client paths and file names to physical paths, either per kind (script or style)
 * or by generic asset type.
 */
using AssetsOptimizer.Web;

namespace AssetsOptimizer.Core
{
    public interface IAssetsPathProvider
    {
        string BuildScriptPath(Script script);
        string BuildStylePath(Style style);
        string GetScriptPhysicalPath(string fileName);
        string GetStylePhysicalPath(string fileName);
        string GetPhysicalPath<T>(string fileName) where T : Asset;
    }
}
