/*
 * Queue item of type ReportAbuse carrying the reporting and associated user IDs plus a free-text
 * reason and notes. The IDs are fixed by the constructors, while AbuseReason and Notes keep public
 * setters and can be changed before the item is serialized. Both IDs are written as Int64 values
 * followed by the two strings, and DeserializeData reads them back in that order.
 */
using System;
using System.Security.Principal;
using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedReportAbuseItem : QueuedItem
    {
        private UserIdentifier m_userID;
        private UserIdentifier m_associatedUserID;
        private string m_abuseReason;
        private string m_notes;

        public QueuedReportAbuseItem()
        {
            // Starting both IDs at UserIdentifier.Null means an item that was never filled fails
            // the check in SerializeData.
            this.UserID = UserIdentifier.Null;
            this.AssociatedUserID = UserIdentifier.Null;
        }

        public QueuedReportAbuseItem(UserIdentifier userID, UserIdentifier associatedUserID, string abuseReason, string notes)
        {
            this.UserID = userID;
            this.AssociatedUserID = associatedUserID;
            this.AbuseReason = abuseReason;
            this.Notes = notes;
        }

        // Properties

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.ReportAbuse; }
        }

        public UserIdentifier UserID
        {
            get { return m_userID; }
            private set { m_userID = value; }
        }

        public UserIdentifier AssociatedUserID
        {
            get { return m_associatedUserID; }
            private set { m_associatedUserID = value; }
        }

        public string AbuseReason
        {
            get { return m_abuseReason; }
            set { m_abuseReason = value; }
        }

        public string Notes
        {
            get { return m_notes; }
            set { m_notes = value; }
        }

        // Methods

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // Serialization stops if either ID is still Null; the strings are not checked.
            if (this.UserID.IsNull || this.AssociatedUserID.IsNull) throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

            // The (long) casts here and the (UserIdentifier) casts on read convert each ID to and
            // from its Int64 form.
            writer.Write((long)this.UserID);
            writer.Write((long)this.AssociatedUserID);
            writer.Write(this.AbuseReason);
            writer.Write(this.Notes);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            this.UserID = (UserIdentifier)reader.ReadInt64();
            this.AssociatedUserID = (UserIdentifier)reader.ReadInt64();
            this.AbuseReason = reader.ReadString();
            this.Notes = reader.ReadString();
        }

        public override Int32 BinaryLengthHint
        {
            get { return 266 + BinaryWriterEx.GetLengthHint(this.AbuseReason) + BinaryWriterEx.GetLengthHint(this.Notes); }
        }
    }
}
