/*
 * Typed property handle whose lookups read through the shared SystemProperty.ValueCache. GetValue
 * builds on TryGetValue, which builds on TryGetProperty.
 */
using System;
using RenteNor.Library.Policy;

namespace QuaraVik.Common.Policy
{
    public class SystemProperty<T> : RenteNor.Library.Policy.SystemProperty<T>
    {
        public SystemProperty(string name) : base(name) { }

        /// <summary>
        /// Succeeds only if the cache yields a non-null value of this namespace's
        /// SystemPropertyValue&lt;T&gt; type.
        /// </summary>
        public bool TryGetProperty(DateTime index, out SystemPropertyValue<T> result)
        {
            result = null;
            RenteNor.Library.Policy.SystemPropertyValue value;
            if (SystemProperty.ValueCache.TryGet(this, index, out value) && value != null)
            {
                // A cached value of another type makes the cast yield null, so the method returns
                // false rather than throwing.
                result = value as SystemPropertyValue<T>;
            }
            return result != null;
        }

        public bool TryGetValue(DateTime index, out T result)
        {
            result = default(T);
            bool success = false;
            SystemPropertyValue<T> prop;
            if (TryGetProperty(index, out prop))
            {
                result = prop.Value;
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Throws InvalidOperationException when no valid value exists at index; use TryGetValue
        /// when absence is expected.
        /// </summary>
        public T GetValue(DateTime index)
        {
            T value;
            if (!TryGetValue(index, out value))
                throw new InvalidOperationException(EnvironmentMessage.CouldNotResolveSystemProperty(this));
            return value;
        }
    }
}
