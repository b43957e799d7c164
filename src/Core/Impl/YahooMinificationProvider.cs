/*
 * Minifies script and style text with the YUI Compressor and appends a newline, so outputs written
 * one after another stay on separate lines.
 */
using System;
using Yahoo.Yui.Compressor;

namespace AssetsOptimizer.Core.Impl
{
    public class YahooMinificationProvider : IMinificationProvider
    {
        public string JsMinify(string contents)
        {
            return JavaScriptCompressor.Compress(contents) + Environment.NewLine;
        }

        public string CssMinify(string contents)
        {
            return CssCompressor.Compress(contents) + Environment.NewLine;
        }
    }
}
