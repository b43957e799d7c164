/*
 * Computes a SHA-1 hash of the text's UTF-8 bytes and returns it as 40 lowercase hex characters,
 * two per byte.
 */
namespace AssetsOptimizer.Core.Impl
{
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    internal class FileSignatureProvider : IFileSignatureProvider
    {
        public string GetSignature(string fileContent)
        {
            byte[] hashValue;

            using (HashAlgorithm sha = new SHA1Managed())
            {
                hashValue = sha.ComputeHash(Encoding.UTF8.GetBytes(fileContent));
            }

            return hashValue.Aggregate("", (s, e) => s + string.Format("{0:x2}", e));
        }
    }
}
