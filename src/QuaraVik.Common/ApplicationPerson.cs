/*
 * Mutable holder of a person's user identifier, name parts, display name and entity version; no
 * property is checked or derived from another.
 */
namespace QuaraVik.Common
{
    public class ApplicationPerson : IApplicationPerson, IVersionedEntity
    {
        public UserIdentifier UserID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string Suffix { get; set; }
        public string DisplayName { get; set; }
        public EntityVersion EntityVersion { get; set; }
    }
}
