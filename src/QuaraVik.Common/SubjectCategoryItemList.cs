/*
 * Holds subject category items in a Collection backed by a List, which lets SortByName sort it in
 * place by name under the current culture. ToReadOnly copies the present items into a ReadOnly
 * subclass. That subclass makes every Collection change hook and SortByName throw
 * NotSupportedException, so the copy stays fixed while the source can still change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuaraVik.Common
{
    public class SubjectCategoryItemList : Collection<ISubjectCategoryItem>
    {
        public SubjectCategoryItemList()
        {
        }

        protected SubjectCategoryItemList(IList<ISubjectCategoryItem> items)
            : base(items)
        {
        }

        /// <summary>
        /// Casts Items to List, which the public constructor and ToReadOnly both supply;
        /// String.Compare places a null SubjectName first.
        /// </summary>
        public virtual void SortByName()
        {
            ((List<ISubjectCategoryItem>)Items).Sort((x, y) => String.Compare(x.SubjectName, y.SubjectName, StringComparison.CurrentCulture));
        }

        /// <summary>
        /// Copies into a new List, so later changes to this list do not reach the read-only one.
        /// </summary>
        public SubjectCategoryItemList ToReadOnly()
        {
            return new ReadOnly(new List<ISubjectCategoryItem>(this));
        }

        /// <summary>
        /// A list that refuses changes.
        /// </summary>
        public class ReadOnly : SubjectCategoryItemList
        {
            public ReadOnly()
            {
            }

            internal ReadOnly(IList<ISubjectCategoryItem> items)
                : base(items)
            {
            }

            public override void SortByName()
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void InsertItem(int index, ISubjectCategoryItem item)
            {
                throw new NotSupportedException(EnvironmentMessage.InstanceReadOnly);
            }

            protected override void SetItem(int index, ISubjectCategoryItem item)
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
