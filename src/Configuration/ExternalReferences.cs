/*
 * Collection of external references keyed by name, with lookup by name and indexed get and set.
 */
namespace AssetsOptimizer.Configuration
{
    using System;
    using System.Configuration;
    using System.Linq;

    [ConfigurationCollection(typeof(ExternalReferences))]
    public class ExternalReferences : ConfigurationElementCollection
    {
        /// <summary>
        /// Linear scan that returns null when no name matches, and renderers use that null to
        /// decide an asset is local. Matching ignores case, so "JQuery" finds "jquery".
        /// </summary>
        public ExternalReference Get(string name)
        {
            return this.Cast<ExternalReference>().FirstOrDefault(reference => reference.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        public void Add(ExternalReference element)
        {
            this.BaseAdd(element);
        }

        public ExternalReference this[int index]
        {
            get { return (ExternalReference)this.BaseGet(index); }
            // Setting an index removes any element already there and inserts the new one at the
            // same position.
            set
            {
                if (this.BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new ExternalReference();
        }

        /// <summary>
        /// The name is the key the base collection uses to tell entries apart.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((ExternalReference)element).Name;
        }
    }
}
