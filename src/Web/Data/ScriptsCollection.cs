using System.Collections.ObjectModel;
using AssetsOptimizer.Configuration;
using AssetsOptimizer.Configuration.Impl;
using AssetsOptimizer.Core;
using AssetsOptimizer.Core.Impl;

namespace AssetsOptimizer.Web.Data
{
    public class ScriptsCollection : Collection<Script>
    {
    }
}
