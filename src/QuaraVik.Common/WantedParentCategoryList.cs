/*
 * Declares a class with no members and no list behavior.
 */
namespace QuaraVik.Common
{
    public class WantedParentCategoryList
    {
    }
}
