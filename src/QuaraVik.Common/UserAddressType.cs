/*
 * Declares an empty enum; its values exist only as cast integers.
 */
namespace QuaraVik.Common
{
    public enum UserAddressType
    {
    }
}
