/*
 * Shared settings for the scripts and styles elements: a required base path, and an external
 * collection whose child elements are named add, remove and clear.
 */
namespace AssetsOptimizer.Configuration
{
    using System.Configuration;

    public abstract class BaseAssetConfig : ConfigurationElement
    {
        [ConfigurationProperty("path", IsRequired = true)]
        public string Path
        {
            get { return (string)this["path"]; }
            set { this["path"] = value; }
        }

        [ConfigurationProperty("external", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(ExternalReferences),
          AddItemName = "add",
          RemoveItemName = "remove",
          ClearItemsName = "clear")]
        public ExternalReferences External
        {
            get
            {
                // The as cast yields null rather than throwing if the stored value is not an
                // ExternalReferences.
                return this["external"] as ExternalReferences;
            }
            set
            {
                this["external"] = value;
            }
        }
    }
}
