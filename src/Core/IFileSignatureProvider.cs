/*
 * Contract that derives a signature string from a file's content string.
 */
namespace AssetsOptimizer.Core
{
    public interface IFileSignatureProvider
    {
        string GetSignature(string fileContent);
    }
}
