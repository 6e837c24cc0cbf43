// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.Common.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Schedule items, by identifier.
    /// </summary>
    public class ScheduleProvider : IScheduleProvider
    {
        public static readonly Dictionary<ScheduleItemIdentifier, ScheduleItem> ScheduleItems = new Dictionary<ScheduleItemIdentifier, ScheduleItem>();

        public ServiceResponse Get(ScheduleItemIdentifier scheduleItemID, out ScheduleItem result)
        {
            return ScheduleItems.TryGetValue(scheduleItemID, out result) ? ServiceResponse.OK : (ServiceResponse)ResponseCode.DatabaseNotFound;
        }

        /// <summary>
        /// Search and every member after it throw NotImplementedException in this stub, so only Get
        /// answers; the SQL Server layer would carry these out against the database.
        /// </summary>
        public ServiceResponse Search(ScheduleItemSearchFilter filter, out ScheduleItemSearchResult result) => throw new NotImplementedException();
        public ServiceResponse GetInstanceCount(ScheduleItemSearchFilter filter, out IList<ItemCount<ScheduleItemType>> result) => throw new NotImplementedException();
        public ServiceResponse Create(ScheduleItem item) => throw new NotImplementedException();
        public ServiceResponse Update(ScheduleItem item) => throw new NotImplementedException();
        public ServiceResponse Delete(ScheduleItemIdentifier scheduleItemID) => throw new NotImplementedException();
        public ServiceResponse ChangeType(ScheduleItemIdentifier scheduleItemID, EntityVersion version, ScheduleItemType newType, out EntityVersion newVersion) => throw new NotImplementedException();
        public ServiceResponse ChangeTimeAndType(ScheduleItemIdentifier scheduleItemID, EntityVersion version, DateTime newStartTime, DateTime newEndTime, ScheduleItemType newType, out EntityVersion newVersion) => throw new NotImplementedException();
        public ServiceResponse IsAppointmentsAvailable(ScheduleItemSearchFilter filter, out bool result) => throw new NotImplementedException();
        public ServiceResponse ChangeTypeItemData(ScheduleItemIdentifier scheduleItemID, EntityVersion version, ScheduleItemType newType, string msg, out EntityVersion newVersion) => throw new NotImplementedException();
        public ServiceResponse SetJoinMeetingLog(ExternalMeetingIdentifier externalMeetingID, UserIdentifier applicationUserID) => throw new NotImplementedException();
        public ServiceResponse IsJoindMeeting(ExternalMeetingIdentifier externalMeetingID, UserIdentifier applicationUserID) => throw new NotImplementedException();
    }
}
