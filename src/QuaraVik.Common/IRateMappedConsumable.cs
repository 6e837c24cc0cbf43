/*
 * Declares IRateMappedConsumable, an interface that asks nothing of its implementers.
 */
namespace QuaraVik.Common
{
    public interface IRateMappedConsumable
    {
    }
}
