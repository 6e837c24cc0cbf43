/*
 * Declares ITransactionEntryReference, an interface that asks nothing of its implementers.
 */
namespace QuaraVik.Common.Accounts
{
    public interface ITransactionEntryReference
    {
    }
}
