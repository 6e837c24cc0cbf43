/*
 * Queue item of type PropagatePerson carrying a snapshot of one person's user ID, name parts,
 * display name and entity version. SerializeData writes these in a fixed order, and
 * DeserializeData rebuilds them into a new ApplicationPerson whatever IApplicationPerson
 * implementation was queued. Only the argument constructor guards against a null person. An item
 * made with the parameterless constructor cannot be serialized until it has been deserialized.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedPropagatePerson : QueuedItem
    {
        private IApplicationPerson m_person;

        public QueuedPropagatePerson()
        {
            this.Person = null;
        }

        public QueuedPropagatePerson(IApplicationPerson person)
        {
            if (person == null) throw new ArgumentNullException("person");
            this.Person = person;
        }

        // Properties

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.PropagatePerson; }
        }

        public IApplicationPerson Person
        {
            get { return m_person; }
            private set { m_person = value; }
        }

        // Methods

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // The queued person must also implement IVersionedEntity, or the cast after the name
            // fields throws InvalidCastException.
            if (this.Person == null) throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

            writer.Write(this.Person.UserID.NativeValue);
            // Null strings are written as empty strings, so after a round trip these fields come
            // back empty rather than null.
            writer.Write(this.Person.Title ?? "");
            writer.Write(this.Person.FirstName ?? "");
            writer.Write(this.Person.Surname ?? "");
            writer.Write(this.Person.Suffix ?? "");
            writer.Write(this.Person.DisplayName ?? "");
            ((IVersionedEntity)this.Person).EntityVersion.BinaryWrite(writer);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            ApplicationPerson person = new ApplicationPerson();
            // The user ID is read as an Int64 and converted, matching the NativeValue written
            // first.
            person.UserID = (UserIdentifier)reader.ReadInt64();
            person.Title = reader.ReadString();
            person.FirstName = reader.ReadString();
            person.Surname = reader.ReadString();
            person.Suffix = reader.ReadString();
            person.DisplayName = reader.ReadString();
            person.EntityVersion = EntityVersion.BinaryRead(reader);
            this.Person = person;
        }

        public override int BinaryLengthHint
        {
            get
            {
                // Reads Person without a null check, so the hint needs an assigned person.
                return 266
                    + BinaryWriterEx.GetLengthHint(this.Person.Title)
                    + BinaryWriterEx.GetLengthHint(this.Person.FirstName)
                    + BinaryWriterEx.GetLengthHint(this.Person.Surname)
                    + BinaryWriterEx.GetLengthHint(this.Person.Suffix)
                    + BinaryWriterEx.GetLengthHint(this.Person.DisplayName);
            }
        }
    }
}
