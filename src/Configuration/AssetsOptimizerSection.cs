/*
 * Configuration section with required scripts and styles elements and optional compress and
 * cacheDuration attributes; each property reads and writes its value through the base class's
 * indexer.
 */
using System.Configuration;

namespace AssetsOptimizer.Configuration
{
    public class AssetsOptimizerSection : ConfigurationSection
    {
        [ConfigurationProperty("scripts", IsRequired = true)]
        public ScriptsConfig Scripts
        {
            get { return (ScriptsConfig) this["scripts"]; }
            set { this["scripts"] = value; }
        }

        [ConfigurationProperty("styles", IsRequired = true)]
        public StylesConfig Styles
        {
            get { return (StylesConfig) this["styles"]; }
            set { this["styles"] = value; }
        }

        [ConfigurationProperty("compress", IsRequired = false, DefaultValue = "true")]
        public bool Compress
        {
            get { return (bool) this["compress"]; }
            set { this["compress"] = value; }
        }

        /// <summary>
        /// Optional attribute that reads as 5.0 when absent.
        /// </summary>
        [ConfigurationProperty("cacheDuration", DefaultValue = 5.0)]
        public double CacheDuration
        {
            get { return (double) this["cacheDuration"]; }
            set { this["cacheDuration"] = value; }
        }
    }
}
