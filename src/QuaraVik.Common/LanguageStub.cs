namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a language and its name in one language.
    /// </summary>
    public class LanguageStub
    {
        public LanguageCode LanguageCode { get; set; }
        public string LanguageName { get; set; }
    }
}
