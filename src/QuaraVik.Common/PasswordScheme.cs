namespace QuaraVik.Common
{
    /// <summary>
    /// The ways a stored password is encoded.
    /// </summary>
    public enum PasswordScheme
    {
        Salted
    }
}
