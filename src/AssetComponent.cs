/*
 * Wraps a required, non-null name as a value whose equality and hash code depend only on that
 * name; Asset uses it to tag each asset with a component.
 */
using System;

namespace AssetsOptimizer
{
    public class AssetComponent
    {
        public AssetComponent(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Two components are equal when their names match with ordinal, case-sensitive string
        /// equality; a null argument is never equal.
        /// </summary>
        public virtual bool Equals(AssetComponent other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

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

            // Requires the exact runtime type AssetComponent, so an instance of a derived class
            // never compares equal through this overload.
            if (obj.GetType() != typeof(AssetComponent))
            {
                return false;
            }

            return Equals((AssetComponent)obj);
        }

        public override int GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
    }
}
