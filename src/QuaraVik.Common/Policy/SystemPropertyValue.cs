/*
 * Typed property value with a validity window that adds nothing to its library base beyond
 * requiring this namespace's SystemProperty<T>.
 */
using System;
using RenteNor.Library.Policy;

namespace QuaraVik.Common.Policy
{
    public class SystemPropertyValue<T> : RenteNor.Library.Policy.SystemPropertyValue<T>
    {
        public SystemPropertyValue(SystemProperty<T> property, DateTime validFrom, DateTime validTo, T value) :
            base(property, validFrom, validTo, value)
        { }
    }
}
