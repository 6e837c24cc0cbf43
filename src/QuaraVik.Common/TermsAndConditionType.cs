/*
 * Declares an enum with no named values; default(TermsAndConditionType) is zero.
 */
namespace QuaraVik.Common
{
    public enum TermsAndConditionType
    {
    }
}
