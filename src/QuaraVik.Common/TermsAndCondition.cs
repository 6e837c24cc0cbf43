namespace QuaraVik.Common
{
    /// <summary>
    /// Declares a class without members, so instances compare equal only by reference.
    /// </summary>
    public class TermsAndCondition
    {
    }
}
