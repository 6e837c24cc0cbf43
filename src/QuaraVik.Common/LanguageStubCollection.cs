/*
 * A collection of language stubs that can sort itself by language name. Its nested read-only
 * variant throws NotSupportedException from all four change overrides: insert, replace, remove and
 * clear.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaraVik.Common
{
    public class LanguageStubCollection : Collection<LanguageStub>
    {
        /// <summary>
        /// The cast relies on the default Collection&lt;T&gt; constructor keeping a List&lt;T&gt;.
        /// Sorting by current-culture name happens in place on that list without passing through
        /// the item overrides, so ReadOnly does not refuse it.
        /// </summary>
        public void SortByName()
        {
            ((List<LanguageStub>)Items).Sort((x, y) => String.Compare(x.LanguageName, y.LanguageName, StringComparison.CurrentCulture));
        }

        /// <summary>
        /// A collection that refuses changes.
        /// </summary>
        public class ReadOnly : LanguageStubCollection
        {
            protected override void InsertItem(int index, LanguageStub item)
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void SetItem(int index, LanguageStub item)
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
