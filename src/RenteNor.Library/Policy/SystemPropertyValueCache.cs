/*
 * Fixes the range cache to property keys, DateTime validity ranges and untyped property values,
 * leaving loading to subclasses.
 */
using System;
using RenteNor.Library.Cache;

namespace RenteNor.Library.Policy
{
    public abstract class SystemPropertyValueCache : KeyedRangeCache<SystemProperty, DateTime, SystemPropertyValue>
    {
        protected SystemPropertyValueCache() { }
    }
}
