/*
 * Declares SalesTaxRateSetIdentifier, a value type that holds no fields or members.
 */
namespace QuaraVik.Common
{
    public struct SalesTaxRateSetIdentifier
    {
    }
}
