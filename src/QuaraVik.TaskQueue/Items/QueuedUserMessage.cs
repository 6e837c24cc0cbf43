/*
 * Queue item for a message from one user to another, carried as six strings: sender and recipient
 * display names and emails, a subject and a body. Setters are public, so fields can still change
 * after construction, up to the point of serialization.
 */
using System;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedUserMessage : QueuedItem
    {
        public QueuedUserMessage() { }

        public QueuedUserMessage(string senderDisplayName, string recipientDisplayName, string senderEmail, string recipientEmail, string subject, string message)
        {
            this.SenderDisplayName = senderDisplayName;
            this.SenderEmail = senderEmail;
            this.RecipientDisplayName = recipientDisplayName;
            this.RecipientEmail = recipientEmail;
            this.Subject = subject;
            this.Message = message;
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.UserMessage; }
        }

        private String m_SenderDisplayName;
        public String SenderDisplayName
        {
            get { return m_SenderDisplayName; }
            set { m_SenderDisplayName = value; }
        }

        private String m_RecipientDisplayName;
        public String RecipientDisplayName
        {
            get { return m_RecipientDisplayName; }
            set { m_RecipientDisplayName = value; }
        }

        private String m_SenderEmail;
        public String SenderEmail
        {
            get { return m_SenderEmail; }
            set { m_SenderEmail = value; }
        }

        private String m_RecipientEmail;
        public String RecipientEmail
        {
            get { return m_RecipientEmail; }
            set { m_RecipientEmail = value; }
        }

        private String m_Subject;
        public String Subject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }

        private String m_Message;
        public String Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        /// <summary>
        /// Writes the six strings in a fixed order that must match DeserializeData. Null becomes
        /// "", so a message queued with a null Subject is read back with an empty Subject.
        /// </summary>
        protected override void SerializeData(BinaryWriterEx writer)
        {
            writer.Write(SenderDisplayName != null ? SenderDisplayName : "");
            writer.Write(RecipientDisplayName != null ? RecipientDisplayName : "");
            writer.Write(SenderEmail != null ? SenderEmail : "");
            writer.Write(RecipientEmail != null ? RecipientEmail : "");
            writer.Write(Subject != null ? Subject : "");
            writer.Write(Message != null ? Message : "");
        }

        /// <summary>
        /// Reads the strings in the order SerializeData wrote them. Because nulls were written as
        /// "", any field that was null when queued comes back as an empty string.
        /// </summary>
        protected override void DeserializeData(BinaryReaderEx reader)
        {
            SenderDisplayName = reader.ReadString();
            RecipientDisplayName = reader.ReadString();
            SenderEmail = reader.ReadString();
            RecipientEmail = reader.ReadString();
            Subject = reader.ReadString();
            Message = reader.ReadString();
        }
    }
}
