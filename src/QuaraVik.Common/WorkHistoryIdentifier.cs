namespace QuaraVik.Common
{
    /// <summary>
    /// Declares a struct with no fields, so every instance holds the same empty value.
    /// </summary>
    public struct WorkHistoryIdentifier
    {
    }
}
