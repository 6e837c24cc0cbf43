namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a service requested by a user.
    /// </summary>
    public class RequestService
    {
        public RequestServiceIdentifier RequestServiceID { get; set; }
        public UserIdentifier ApplicationUserID { get; set; }
        public string Note { get; set; }
        public string ParentSubjectCategoryName { get; set; }
        public string SubjectCategoryName { get; set; }
    }
}
