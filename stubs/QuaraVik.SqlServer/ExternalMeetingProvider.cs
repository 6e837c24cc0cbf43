// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.DAL;
using QuaraVik.Common.MeetingService;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// The operation log of external meetings.
    /// </summary>
    public class ExternalMeetingProvider : IExternalMeetingProvider
    {
        /// <summary>
        /// Operations are kept in call order in this static list in place of database rows.
        /// </summary>
        public static readonly List<(ExternalMeetingIdentifier MeetingID, string EventName, string EventDescription)> Operations = new List<(ExternalMeetingIdentifier, string, string)>();

        public ServiceResponse LogOperation(ExternalMeetingIdentifier meetingId, string eventName, string eventDescription)
        {
            // Writes lock the list itself, so concurrent callers cannot corrupt it.
            lock (Operations)
                Operations.Add((meetingId, eventName, eventDescription));
            return ServiceResponse.OK;
        }

        /// <summary>
        /// These members throw NotImplementedException in this stub.
        /// </summary>
        public ServiceResponse Create(ExternalMeeting meeting) => throw new NotImplementedException();
        public ServiceResponse Update(ExternalMeeting meeting) => throw new NotImplementedException();
        public ServiceResponse SetState(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingState state, EntityVersion currentRowVersion, out EntityVersion newRowVersion) => throw new NotImplementedException();
        public ServiceResponse SetStateExplicit(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingState maxCurrentState, ExternalMeetingState newState, out ExternalMeetingState previousState, out EntityVersion newRowVersion) => throw new NotImplementedException();
        public ServiceResponse SuspendTask(ExternalMeetingIdentifier externalMeetingID, DateTime suspendUntilTime, EntityVersion currentRowVersion, out EntityVersion newRowVersion) => throw new NotImplementedException();
        public ServiceResponse Get(IMeetingTypeFactory typeFactory, ExternalMeetingIdentifier externalMeetingID, out ExternalMeeting meeting) => throw new NotImplementedException();
        public ServiceResponse Search(IMeetingTypeFactory typeFactory, ExternalMeetingSearchFilter filter, out ExternalMeetingSearchResult result) => throw new NotImplementedException();
        public ServiceResponse AuditExternalMeetingAttendance(ExternalMeetingIdentifier externalMeetingID, IEnumerable< AttendeeAuditData> auditData) => throw new NotImplementedException();
        public ServiceResponse GetMeetingAttendance(ExternalMeetingIdentifier externalMeetingID, out AttendeeAuditDataList result) => throw new NotImplementedException();
    }
}
