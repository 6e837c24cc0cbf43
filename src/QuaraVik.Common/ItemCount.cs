/*
 * Declares ItemCount, a generic class over T with no members.
 */
namespace QuaraVik.Common
{
    public class ItemCount<T>
    {
    }
}
