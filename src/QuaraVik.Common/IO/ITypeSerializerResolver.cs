namespace QuaraVik.Common.IO
{
    /// <summary>
    /// Resolves the serializer of a type for a schema version.
    /// </summary>
    public interface ITypeSerializerResolver<T>
    {
        TypeSerializer<T> CurrentVersion { get; }

        TypeSerializer<T> GetSerializer(SchemaVersion version);
    }
}
