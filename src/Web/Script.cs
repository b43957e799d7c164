/*
 * Script asset whose debugger view shows its Name; the name constructor strips a trailing .js or
 * .css.
 */
using System.Diagnostics;

namespace AssetsOptimizer.Web
{
    [DebuggerDisplay("Name = {Name}")]
    public class Script : Asset
    {
        public Script() { }

        public Script(string name)
            : base(name)
        {
        }
    }
}
