/*
 * Declares CompanyAddressList, a class with no fields, properties or methods.
 */
namespace QuaraVik.Common
{
    public class CompanyAddressList
    {
    }
}
