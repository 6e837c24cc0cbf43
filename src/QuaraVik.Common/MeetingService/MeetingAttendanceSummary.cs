using QuaraVik.Common.IO;

namespace QuaraVik.Common.MeetingService
{
    /// <summary>
    /// Represents the attendance of a meeting, as audited.
    /// </summary>
    public class MeetingAttendanceSummary
    {
        /// <summary>
        /// Writes and reads nothing, so a summary takes no stream bytes and always reads back
        /// empty. GetBinarySizeHint returns 0 to match.
        /// </summary>
        public void BinaryWrite(BinaryWriterEx writer)
        {
        }

        public static MeetingAttendanceSummary BinaryRead(BinaryReaderEx reader)
        {
            return new MeetingAttendanceSummary();
        }

        public int GetBinarySizeHint()
        {
            return 0;
        }
    }
}
