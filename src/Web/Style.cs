/*
 * Style asset; like Script, its name constructor strips a trailing .js or .css.
 */
namespace AssetsOptimizer.Web
{
    public class Style : Asset
    {
        public Style() { }

        public Style(string name) : base(name)
        {
        }
    }
}
