/*
 * Declares AccountEntrySearchFilter, a class with no fields, properties or methods.
 */
namespace QuaraVik.Common.Accounts
{
    public class AccountEntrySearchFilter
    {
    }
}
