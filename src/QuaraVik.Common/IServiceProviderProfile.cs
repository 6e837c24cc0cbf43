/*
 * Declares IServiceProviderProfile, an interface that asks nothing of its implementers.
 */
namespace QuaraVik.Common
{
    public interface IServiceProviderProfile
    {
    }
}
