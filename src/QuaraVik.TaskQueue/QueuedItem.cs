/*
 * Root of the task-queue items and their binary framing. Serialize writes the schema version, a
 * one-byte item type and then the subclass's data. Deserialize reads the first two, builds the
 * matching subclass from a registry and lets it read the rest. The registry is filled once by the
 * static constructor, which scans this assembly for concrete subclasses and records each one's
 * ItemType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue
{
    public abstract class QueuedItem
    {
        #region Properties

        public const int BasePacketBinaryLength = 250;

        public static readonly SchemaVersion CurrentSchema = new SchemaVersion(1, 0, 0);

        private SchemaVersion _SchemaVersion;
        public SchemaVersion SchemaVersion { get { return _SchemaVersion; } private set { _SchemaVersion = value; } }

        public abstract QueuedItemType ItemType
        {
            get;
        }

        #endregion

        #region Schema Abstraction Routines

        protected abstract void SerializeData(BinaryWriterEx writer);
        protected abstract void DeserializeData(BinaryReaderEx reader);

        #endregion

        #region Generalized (Abstracted) Serialization Routines

        public void Serialize(System.IO.Stream s)
        {
            BinaryWriterEx writer = new BinaryWriterEx(s, System.Text.Encoding.Unicode);
            writer.Write(this.SchemaVersion.ToDecimalForm());
            writer.Write((byte)this.ItemType);
            this.SerializeData(writer);
        }

        /// <summary>
        /// Type codes that are not in the registry fall back to GenericQueuedItem instead of
        /// failing. The stored schema version is kept on the result, but DeserializeData is called
        /// the same way whatever its value.
        /// </summary>
        public static QueuedItem Deserialize(System.IO.Stream s)
        {
            BinaryReaderEx reader = new BinaryReaderEx(s, System.Text.Encoding.Unicode);
            SchemaVersion schema = new SchemaVersion(reader.ReadInt64());
            QueuedItemType qtype = (QueuedItemType)reader.ReadByte();

            QueuedItem result = null;
            Type type;
            if (QueuedItemTypes.TryGetValue(qtype, out type))
                result = (QueuedItem)Activator.CreateInstance(type);
            else
                result = new GenericQueuedItem();
            result.SchemaVersion = schema;
            result.DeserializeData(reader);
            return result;
        }

        #endregion

        #region Static Processing Data

        private static Dictionary<QueuedItemType, Type> _QueuedItemTypes;
        private static Dictionary<QueuedItemType, Type> QueuedItemTypes
        {
            get { return _QueuedItemTypes; }
            set { _QueuedItemTypes = value; }
        }

        static QueuedItem()
        {
            QueuedItem.InstantiateQueuedItemTypes();
        }

        private static void InstantiateQueuedItemTypes()
        {
            QueuedItemTypes = new Dictionary<QueuedItemType, Type>();
            Type[] types = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type t in types)
            {
                // Every concrete subclass needs a public parameterless constructor and a unique
                // ItemType. A sample of each is created to read its type, and a repeated type
                // makes Dictionary.Add throw, which fails the type initializer.
                if (t.IsSubclassOf(typeof(QueuedItem)) && (!t.IsAbstract))
                {
                    var sample = (QueuedItem) Activator.CreateInstance(t);
                    QueuedItemTypes.Add(sample.ItemType, t);
                }
            }
        }
        #endregion

        #region Constructors

        protected QueuedItem()
        {
            // New instances always carry CurrentSchema; only Deserialize replaces it with the
            // stored version.
            this.SchemaVersion = QueuedItem.CurrentSchema;
        }

        #endregion

        #region Binary Sizing Hint

        /// <summary>
        /// Estimates the binary serialized size of the entity, such that adequate buffer storage can be allocated prior to pulling the item data.
        /// </summary>
        public virtual int BinaryLengthHint
        {
            get
            {
                // Base estimate of 250 bytes; subclasses add their own data sizes on top of it.
                return BasePacketBinaryLength;
            }
        }

        #endregion
    }
}
