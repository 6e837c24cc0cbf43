/*
 * Value of a system property valid between two dates. The constructor rejects a null property and
 * a validFrom later than validTo, but allows equal dates. The generic subclass adds a typed Value
 * that is set once at construction.
 */
using System;

namespace RenteNor.Library.Policy
{
    public abstract class SystemPropertyValue
    {
        protected SystemPropertyValue(SystemProperty property, DateTime validFrom, DateTime validTo)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            if (validFrom > validTo)
                throw new ArgumentException(
                    "The validTo date cannot be less than the validFrom date.",
                    "validTo");

            Property = property;
            ValidFrom = validFrom;
            ValidTo = validTo;
        }

        public SystemProperty Property { get; private set; }
        public DateTime ValidFrom { get; private set; }
        public DateTime ValidTo { get; private set; }
    }

    public class SystemPropertyValue<T> : SystemPropertyValue
    {
        public SystemPropertyValue(SystemProperty<T> property, DateTime validFrom, DateTime validTo, T value)
            : base(property, validFrom, validTo)
        {
            Value = value;
        }
        public T Value { get; private set; }
    }
}
