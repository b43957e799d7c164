using System.Web;
using AssetsOptimizer.StartUp;

[assembly: PreApplicationStartMethod(typeof(OptimizerInitializer), "PreApplicationStart")]
