/*
 * Lists ISubject items with no added members. Create reads one to build the category tree.
 */
using System.Collections.Generic;

namespace QuaraVik.Common
{
    public class SubjectList : List<ISubject>
    {
    }
}
