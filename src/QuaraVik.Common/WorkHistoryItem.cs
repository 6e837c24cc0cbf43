namespace QuaraVik.Common
{
    /// <summary>
    /// Declares a class with no members, so it records nothing.
    /// </summary>
    public class WorkHistoryItem
    {
    }
}
