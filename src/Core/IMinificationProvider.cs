/*
 * Contract offering separate minify operations for JavaScript and CSS text.
 */
namespace AssetsOptimizer.Core
{
    public interface IMinificationProvider
    {
        string JsMinify(string contents);
        string CssMinify(string contents);
    }
}
