/*
 * Declares a memberless class, so its instances hold no data.
 */
namespace QuaraVik.Common
{
    public class TaxNomenclatureCollection
    {
    }
}
