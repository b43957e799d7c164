// Stand-in for YUI Compressor for .NET (package YUICompressor.NET), which is not served here.
// It holds only the two members that AssetsOptimizer calls, and hands the work on to NUglify.
using NUglify;

namespace Yahoo.Yui.Compressor
{
    public static class JavaScriptCompressor
    {
        public static string Compress(string source)
        {
            return Uglify.Js(source).Code;
        }
    }

    public static class CssCompressor
    {
        public static string Compress(string source)
        {
            return Uglify.Css(source).Code;
        }
    }
}
