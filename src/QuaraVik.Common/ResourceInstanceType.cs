/*
 * Declares ResourceInstanceType, an enum without named members; only casts give values.
 */
namespace QuaraVik.Common
{
    public enum ResourceInstanceType
    {
    }
}
