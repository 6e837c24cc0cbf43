/*
 * Holds one subject's ID, parent ID and name, with no checks.
 */
namespace QuaraVik.Common
{
    public class Subject : ISubject
    {
        public long SubjectID { get; set; }
        public long ParentSubjectID { get; set; }
        public string SubjectName { get; set; }
    }
}
