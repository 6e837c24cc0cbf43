namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a subject category in the tree of categories.
    /// </summary>
    public interface ISubjectCategoryItem : ISubject
    {
        SubjectCategoryItemList Children { get; }
    }
}
