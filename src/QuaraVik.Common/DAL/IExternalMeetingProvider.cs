/*
 * Declares storage for external meetings, covering create, update, state changes, suspension,
 * lookup, search, an operation log and attendance audit. SetState and SuspendTask take the
 * EntityVersion the caller holds and return a new one through newRowVersion. SetStateExplicit
 * instead takes a maxCurrentState and reports the state it replaced.
 */
using System;
using System.Collections.Generic;
using QuaraVik.Common.MeetingService;

namespace QuaraVik.Common.DAL
{
    public interface IExternalMeetingProvider
    {
        ServiceResponse Create(ExternalMeeting meeting);
        ServiceResponse Update(ExternalMeeting meeting);
        ServiceResponse SetState(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingState state, EntityVersion currentRowVersion, out EntityVersion newRowVersion);
        ServiceResponse SetStateExplicit(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingState maxCurrentState, ExternalMeetingState newState, out ExternalMeetingState previousState, out EntityVersion newRowVersion);
        ServiceResponse SuspendTask(ExternalMeetingIdentifier externalMeetingID, DateTime suspendUntilTime, EntityVersion currentRowVersion, out EntityVersion newRowVersion);
        /// <summary>
        /// Get and Search receive the IMeetingTypeFactory as an argument, because the interface has
        /// no member to hold one.
        /// </summary>
        ServiceResponse Get(IMeetingTypeFactory typeFactory, ExternalMeetingIdentifier externalMeetingID, out ExternalMeeting meeting);
        ServiceResponse Search(IMeetingTypeFactory typeFactory, ExternalMeetingSearchFilter filter, out ExternalMeetingSearchResult result);

        ServiceResponse LogOperation(ExternalMeetingIdentifier meetingId, string eventName, string eventDescription);
        ServiceResponse AuditExternalMeetingAttendance(ExternalMeetingIdentifier externalMeetingID, IEnumerable< AttendeeAuditData> auditData);
        ServiceResponse GetMeetingAttendance(ExternalMeetingIdentifier externalMeetingID, out AttendeeAuditDataList result);

        
    }
}
