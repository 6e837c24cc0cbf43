/*
 * Declares TransactionDefinition, a class with no fields, properties or methods.
 */
namespace QuaraVik.Common.Accounts
{
    public class TransactionDefinition
    {
    }
}
