namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a stored entity with a row version.
    /// </summary>
    public interface IVersionedEntity
    {
        EntityVersion EntityVersion { get; }
    }
}
