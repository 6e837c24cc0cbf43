namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a subject category and its name in one language.
    /// </summary>
    public interface ISubject
    {
        long SubjectID { get; }
        long ParentSubjectID { get; }
        string SubjectName { get; }
    }
}
