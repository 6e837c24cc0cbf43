/*
 * Turns a flat list of subjects into a tree. The tree is built in two passes: the first makes one
 * category item per subject and indexes it by ID, and the second attaches each item under its
 * parent or collects it as a root.
 */
using System.Collections.Generic;

namespace QuaraVik.Common
{
    public class SubjectCategoryItem : ISubjectCategoryItem
    {
        /// <summary>
        /// Each item owns its own child list. Create fills it, and the getter hands out that same
        /// list.
        /// </summary>
        SubjectCategoryItemList _children = new SubjectCategoryItemList();

        public long SubjectID { get; set; }
        public long ParentSubjectID { get; set; }
        public string SubjectName { get; set; }

        public SubjectCategoryItemList Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Builds the tree of subject categories: a subject whose parent is not in the list is a root.
        /// </summary>
        /// <returns>The roots, in the order of the list.</returns>
        public static SubjectCategoryItemList Create(SubjectList subjects)
        {
            // Sizing the dictionary to the list count lets it hold every subject without resizing.
            // A repeated SubjectID overwrites the earlier entry, so the last subject with that ID
            // supplies the item's data.
            var lookup = new Dictionary<long, SubjectCategoryItem>(subjects.Count);
            foreach (ISubject subject in subjects)
            {
                var item = new SubjectCategoryItem();
                item.SubjectID = subject.SubjectID;
                item.ParentSubjectID = subject.ParentSubjectID;
                item.SubjectName = subject.SubjectName;
                lookup[subject.SubjectID] = item;
            }

            var roots = new SubjectCategoryItemList();
            // Runs only after every item exists, so a parent listed after its child is still
            // found.
            foreach (ISubject subject in subjects)
            {
                SubjectCategoryItem item = lookup[subject.SubjectID];
                SubjectCategoryItem parent;
                // A subject naming itself as parent becomes a root rather than its own child. For
                // {1 parent 1, 2 parent 1, 3 parent 9}, item 2 goes under 1, and both 1 and 3
                // become roots.
                if (subject.ParentSubjectID != subject.SubjectID && lookup.TryGetValue(subject.ParentSubjectID, out parent))
                    parent.Children.Add(item);
                else
                    roots.Add(item);
            }
            // An empty list gives an empty root list.
            return roots;
        }
    }
}
