/*
 * Base for versioned serializers. Serialize writes the schema version before the data, and
 * Deserialize reads that version back and lets a resolver pick the serializer that understands the
 * stored layout.
 */
using System.IO;
using System.Text;

namespace QuaraVik.Common.IO
{
    /// <summary>
    /// Serializes the data of a type under one schema version, prefixed by that version.
    /// </summary>
    public abstract class TypeSerializer<T>
    {
        public abstract SchemaVersion Version { get; }

        public abstract int GetBinarySizeHint(T item);

        public abstract void SerializeData(BinaryWriterEx writer, T item);

        public abstract void DeserializeData(BinaryReaderEx reader, T item);

        public void Serialize(BinaryWriterEx writer, T item)
        {
            writer.Write(Version.ToDecimalForm());
            SerializeData(writer, item);
        }

        public static void Deserialize(ITypeSerializerResolver<T> resolver, BinaryReaderEx reader, T item)
        {
            // The version is read as an Int64, so data from another schema version is decoded by
            // that version's serializer, not necessarily this one.
            SchemaVersion version = new SchemaVersion(reader.ReadInt64());
            resolver.GetSerializer(version).DeserializeData(reader, item);
        }

        public static void Deserialize(ITypeSerializerResolver<T> resolver, byte[] versionedData, T item)
        {
            // Strings inside the data are decoded as UTF-16 (Encoding.Unicode), so they must have
            // been written with the same encoding.
            Deserialize(resolver, new BinaryReaderEx(new MemoryStream(versionedData), Encoding.Unicode), item);
        }
    }
}
