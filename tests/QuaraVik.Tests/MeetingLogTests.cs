/*
 * Tests that each ExternalMeetingLogFacade logging form reaches ExternalMeetingProvider.Operations
 * with the expected event name and description, in call order.
 */
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.MeetingService;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class MeetingLogTests
    {
        [Fact]
        public void EachLogFormReachesTheProviderWithItsEventName()
        {
            var id = new ExternalMeetingIdentifier(880801);
            ExternalMeetingLogFacade.Log(ExternalMeetingLogEntry.Create(id, ExternalMeetingLogEvent.MeetingExists, "exists"));
            ExternalMeetingLogFacade.Log(id, ExternalMeetingLogEvent.CreateFailed, "failed");
            ExternalMeetingLogFacade.Log(id, (ExternalMeetingLogEvent)99, (ServiceResponse)ResponseCode.ServerError);
            ExternalMeetingLogFacade.LogStateChange(id, (ExternalMeetingState)1, (ExternalMeetingState)2);
            ExternalMeetingLogFacade.LogFormat(id, ExternalMeetingLogEvent.MeetingExists, "room {0} of {1}", 3, 7);

            // Operations may hold other meetings' entries, so only this meeting's ID is kept.
            var logged = ExternalMeetingProvider.Operations.Where(o => o.MeetingID.Equals(id)).Select(o => o.EventName + "|" + o.EventDescription);
            // An undefined event 99 is logged as INFO with the response code's name; a state
            // change is written as From and To values; LogFormat fills its placeholders.
            Assert.Equal(new[] { "MEETING EXISTS|exists", "CREATE FAILED|failed", "INFO|ServerError", "STATE CHANGE|From:1;To:2;", "MEETING EXISTS|room 3 of 7" }, logged);
        }
    }
}
