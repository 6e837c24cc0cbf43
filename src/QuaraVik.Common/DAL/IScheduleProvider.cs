/*
 * Declares storage for schedule items: search, counts by type, fetch, create, update and delete.
 * It also declares type and time changes that take the caller's EntityVersion and return the new
 * one. Two further members record, and ask, whether a user joined an external meeting.
 */
using System;
using System.Collections.Generic;

namespace QuaraVik.Common.DAL
{
    public interface IScheduleProvider
    {
        ServiceResponse Search(ScheduleItemSearchFilter filter, out ScheduleItemSearchResult result);
        /// <summary>
        /// Counts use the same ScheduleItemSearchFilter as Search and come back as ItemCount
        /// entries keyed by ScheduleItemType.
        /// </summary>
        ServiceResponse GetInstanceCount(ScheduleItemSearchFilter filter, out IList<ItemCount<ScheduleItemType>> result);
        ServiceResponse Get(ScheduleItemIdentifier scheduleItemID, out ScheduleItem result);
        ServiceResponse Create(ScheduleItem item);
        ServiceResponse Update(ScheduleItem item);
        ServiceResponse Delete(ScheduleItemIdentifier scheduleItemID);
        ServiceResponse ChangeType(ScheduleItemIdentifier scheduleItemID, EntityVersion version, ScheduleItemType newType, out EntityVersion newVersion);
        ServiceResponse ChangeTimeAndType(ScheduleItemIdentifier scheduleItemID, EntityVersion version, DateTime newStartTime, DateTime newEndTime, ScheduleItemType newType, out EntityVersion newVersion);
        ServiceResponse IsAppointmentsAvailable(ScheduleItemSearchFilter filter, out bool result);
        ServiceResponse ChangeTypeItemData(ScheduleItemIdentifier scheduleItemID, EntityVersion version, ScheduleItemType newType, string msg, out EntityVersion newVersion);


        // meetinig joind or not
        ServiceResponse SetJoinMeetingLog(ExternalMeetingIdentifier externalMeetingID, UserIdentifier applicationUserID);
        /// <summary>
        /// There is no out parameter, so the answer can only come back inside the ServiceResponse.
        /// </summary>
        ServiceResponse IsJoindMeeting(ExternalMeetingIdentifier externalMeetingID, UserIdentifier applicationUserID);
    }
}
