/*
 * Compresses the response body when the client's Accept-Encoding header names deflate or gzip.
 */
using System.IO.Compression;

namespace AssetsOptimizer.Handler.RequestProcessors
{
    public class OutputCompressionProcessor : IRequestProcessor
    {
        public void Process(RequestProcessData data)
        {
            var acceptEncoding = data.HttpContext.Request.Headers["Accept-Encoding"];
            // If the header is absent or names neither encoding, the response is sent
            // uncompressed.
            if (!string.IsNullOrEmpty(acceptEncoding))
            {
                var type = acceptEncoding.ToLowerInvariant();
                // The header is checked by substring, and deflate wins whenever both encodings
                // appear.
                if (type.Contains("deflate"))
                {
                    data.HttpContext.Response.AppendHeader("Content-Encoding", "deflate");
                    // The compressor wraps the existing filter, so written output is compressed
                    // before it reaches that filter.
                    data.HttpContext.Response.Filter = new DeflateStream(data.HttpContext.Response.Filter, CompressionMode.Compress);
                }
                else if (type.Contains("gzip"))
                {
                    data.HttpContext.Response.AppendHeader("Content-Encoding", "gzip");
                    data.HttpContext.Response.Filter = new GZipStream(data.HttpContext.Response.Filter, CompressionMode.Compress);
                }
            }
        }
    }
}
