/*
 * Typed collection of Style items, filled from markup inner properties or from code.
 */
using System.Collections.ObjectModel;

namespace AssetsOptimizer.Web.Data
{
    public class StylesCollection : Collection<Style>
    {
    }
}
