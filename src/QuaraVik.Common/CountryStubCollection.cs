/*
 * A collection of country stubs that can sort itself by country name. Its nested read-only variant
 * throws NotSupportedException from all four change overrides: insert, replace, remove and clear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaraVik.Common
{
    public class CountryStubCollection : Collection<CountryStub>
    {
        /// <summary>
        /// The cast relies on a Collection&lt;T&gt; made with its default constructor storing a
        /// List&lt;T&gt;. Sorting by current-culture name happens in place on that list without
        /// passing through the item overrides, so ReadOnly does not refuse it.
        /// </summary>
        public void SortByName()
        {
            ((List<CountryStub>)Items).Sort((x, y) => String.Compare(x.CountryName, y.CountryName, StringComparison.CurrentCulture));
        }

        /// <summary>
        /// A collection that refuses changes.
        /// </summary>
        public class ReadOnly : CountryStubCollection
        {
            protected override void InsertItem(int index, CountryStub item)
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void SetItem(int index, CountryStub item)
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void RemoveItem(int index)
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void ClearItems()
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }
        }
    }
}
