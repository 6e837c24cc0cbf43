namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a country and its name in one language.
    /// </summary>
    public class CountryStub
    {
        public CountryCode CountryCode { get; set; }
        public string CountryName { get; set; }
    }
}
