/*
 * Named property identity: equality, hashing and ordering all use Name only, so two instances with
 * the same name act as the same cache key whatever their type argument. A null name becomes "".
 * The generic subclass reports its type argument as NativeType.
 */
using System;

namespace RenteNor.Library.Policy
{
    public abstract class SystemProperty : IComparable<SystemProperty>
    {

        public SystemProperty(string name)
        {
            this.Name = name ?? "";
        }

        public string Name { get; private set; }

        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            SystemProperty other = obj as SystemProperty;
            return other != null && this.Name == other.Name;
        }

        #region IComparable<SystemProperty> Members

        public int CompareTo(SystemProperty other)
        {
            if (other == null) return 1;
            return this.Name.CompareTo(other.Name);
        }

        #endregion

        public abstract Type NativeType { get; }
    }

    public class SystemProperty<T> : SystemProperty
    {
        public SystemProperty(string name) : base(name) { }

        public override Type NativeType
        {
            get
            {
                return typeof(T);
            }
        }
    }
}
