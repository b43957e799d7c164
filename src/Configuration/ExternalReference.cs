/*
 * One external entry that maps an asset name, which is the collection key, to a path; the
 * parameterless constructor lets the configuration system create entries while parsing.
 */
namespace AssetsOptimizer.Configuration
{
    using System.Configuration;

    public class ExternalReference : ConfigurationElement
    {
        public ExternalReference()
        {
        }

        public ExternalReference(string name, string path)
        {
            Name = name;
            Path = path;
        }

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("path")]
        public string Path
        {
            get { return (string)this["path"]; }
            set { this["path"] = value; }
        }
    }
}
