namespace QuaraVik.Common
{
    /// <summary>
    /// Declares a class with no members and no collection behavior.
    /// </summary>
    public class WorkHistoryItemCollection
    {
    }
}
