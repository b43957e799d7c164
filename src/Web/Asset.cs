/*
 * Base for scripts and styles: holds a name without a trailing .js or .css extension, an optional
 * component and a sort order. Equality and hash code use only Name, and Equals(object) also
 * requires the same runtime type, so a Script and a Style with the same name differ.
 */
using System;

namespace AssetsOptimizer.Web
{
    public abstract class Asset
    {
        private AssetComponent component;

        protected Asset() { }

        protected Asset(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            // Case-insensitive extension check: "App.JS" becomes "App", "app.min.js" becomes
            // "app.min", and "app.json" stays whole.
            string nameLower = name.ToLower();
            if (nameLower.EndsWith(".js") || nameLower.EndsWith(".css"))
            {
                Name = name.Substring(0, name.LastIndexOf('.'));
            }
            else
            {
                Name = name;
            }
        }

        public string Name { get; set; }

        public AssetComponent Component
        {
            get { return component; }
        }

        public string ComponentName
        {
            // Throws NullReferenceException when no component name was ever set, because component
            // starts out null.
            get { return Component.Name; }
            set { component = new AssetComponent(value); }
        }

        public int SortOrder { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }

        public bool Equals(Asset other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares names with ordinal, case-sensitive equality, so "app" and "App" are
            // different assets.
            return Equals(other.Name, Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Asset)obj);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
