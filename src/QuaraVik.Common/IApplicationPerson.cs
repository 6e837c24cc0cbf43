namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the public name of an application user.
    /// </summary>
    public interface IApplicationPerson
    {
        UserIdentifier UserID { get; }
        string Title { get; }
        string FirstName { get; }
        string Surname { get; }
        string Suffix { get; }
        string DisplayName { get; }
    }
}
