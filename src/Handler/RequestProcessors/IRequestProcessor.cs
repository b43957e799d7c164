/*
 * Contract for a processor that acts on one RequestProcessData per call and returns nothing.
 */
namespace AssetsOptimizer.Handler.RequestProcessors
{
    public interface IRequestProcessor
    {
        void Process(RequestProcessData data);
    }
}
