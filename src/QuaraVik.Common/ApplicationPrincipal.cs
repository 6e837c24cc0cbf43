namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the credentials of an application user.
    /// </summary>
    public class ApplicationPrincipal
    {
        public bool IsLockedOut { get; set; }
        public PasswordScheme PasswordScheme { get; set; }
        public byte[] Password { get; set; }
    }
}
