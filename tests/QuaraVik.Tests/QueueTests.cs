/*
 * Checks the task queue against the in-memory QueueProvider and AuditProvider. Each QueueManager
 * enqueue call must append exactly one packet whose type, schema version and bytes match
 * QueuedItemPacket.Create on an equal item. Activation time and principal must be set for the item
 * types that carry them. Every packet must deserialize into an item equal, property by property,
 * to the one written. Further tests cover a failing serialization, an unknown type byte and the
 * argument guards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.Appointments;
using QuaraVik.Common.Audit;
using QuaraVik.Common.FriendlyUrl;
using QuaraVik.Common.MeetingService;
using QuaraVik.Common.Security;
using QuaraVik.Common.Tickertape;
using QuaraVik.SqlServer;
using QuaraVik.TaskQueue;
using QuaraVik.TaskQueue.Items;
using Xunit;

namespace QuaraVik.Tests
{
    public class QueueTests
    {
        /// <summary>
        /// The extra 123 ticks and the Utc kind make a round trip that loses sub-millisecond
        /// precision or the DateTimeKind show up in AssertSameFields.
        /// </summary>
        static readonly DateTime When = new DateTime(2031, 5, 6, 7, 8, 9, DateTimeKind.Utc).AddTicks(123);
        static readonly CurrencyValue Amount = new CurrencyValue("nok", 1234.56m);
        static readonly AccountType Account = (AccountType)3;

        /// <summary>
        /// The builders fill every field of a token with non-default values, so a dropped or
        /// swapped field fails the comparison. They return new objects on each call, so an expected
        /// item and an enqueued one never share instances.
        /// </summary>
        static RegistrationToken Registration()
        {
            return new RegistrationToken { Title = "Dr", GivenName = "Kari", FamilyName = "Nordmann", Currency = "nok", Country = "NO",
                EmailAddress = "kari@q.example", Password = "pw", TimeZoneID = "W. Europe", AssociatedUserID = new UserIdentifier(4101) };
        }

        static JoinMeetingToken JoinMeeting()
        {
            return new JoinMeetingToken { SenderEmail = "s@q.example", RecipientEmail = "r@q.example", SenderName = "Sam", RecipientName = "Rut" };
        }

        static TickertapeMailToken Tickertape()
        {
            return new TickertapeMailToken { PrincipalID = new UserIdentifier(4102), SenderEmail = "ts@q.example", RecipientEmail = "tr@q.example",
                SenderName = "Tor", RecipientName = "Tea", Subject = "News", Body = "Body" };
        }

        static ProviderFriendlyUrlMailToken FriendlyUrl()
        {
            return new ProviderFriendlyUrlMailToken { PrincipalID = new UserIdentifier(4103), SenderEmail = "fs@q.example", RecipientEmail = "fr@q.example",
                SenderName = "Fia", RecipientName = "Fred", Subject = "Url", Body = "See", friendlyUrl = "kari-nordmann" };
        }

        static MoneyDownloadConfirmationToken Confirmation()
        {
            return new MoneyDownloadConfirmationToken { Amount = 99.5, Currency = "eur", EmailAddress = "m@q.example", RequestTime = "now",
                FullName = "Mia", PaypalAccount = "pp-1", AssociatedUserID = new UserIdentifier(4104), AccountType = "Seeker" };
        }

        /// <summary>
        /// The user ID is a parameter so the guard test can build a person with a negative ID.
        /// </summary>
        static ApplicationPerson Person(long userID)
        {
            return new ApplicationPerson { UserID = new UserIdentifier(userID), Title = "Ms", FirstName = "Ola", Surname = "Hansen",
                Suffix = "Jr", DisplayName = "Ola H", EntityVersion = new EntityVersion(7) };
        }

        static ServiceAppointment Appointment()
        {
            var slots = new AppointmentTimeSlots();
            // The two slots differ in start, end and duration, so both element order and each
            // field are compared after the round trip.
            slots.Add(new AppointmentTimeSlot { Start = When, End = When.AddHours(1), Duration = TimeSpan.FromMinutes(55) });
            slots.Add(new AppointmentTimeSlot { Start = When.AddDays(1), End = When.AddDays(1).AddHours(2), Duration = TimeSpan.FromMinutes(110) });
            return new ServiceAppointment { ID = new ScheduleItemIdentifier(4201), Type = (ScheduleItemType)2, EntityVersion = new EntityVersion(4202),
                UserID = new UserIdentifier(4203), ProviderUserID = new ProviderIdentifier(4204), ServiceID = new ServiceIdentifier(4205),
                SubjectID = new SubjectCategoryIdentifier(4206), Title = "Algebra", StartTime = When, EndTime = When.AddMinutes(90),
                SeekerComments = "Please", IsFreeTime = true, SeekerQuote = new AppointmentQuote(), HasFreeSession = true, TimeSlots = slots,
                AssociatedAppointmentID = new ScheduleItemIdentifier(4207) };
        }

        // Every item class, built with non-default values.
        static readonly Dictionary<Type, Func<QueuedItem>> Factories = new Func<QueuedItem>[]
        {
            () => new GenericQueuedItem(),
            () => new QueuedBecomeProvider(),
            () => new QueuedOldMessageAttachment(),
            () => new QueuedConfirmAppointmentRequest(new UserIdentifier(11), When, Appointment(), When.AddDays(2), When.AddDays(3)),
            () => new QueuedDeclineAppointmentRequest(new UserIdentifier(12), When, Appointment()),
            () => new QueuedCancelAppointment(new UserIdentifier(13), When, Appointment()),
            () => new QueuedServiceAppointmentRequest(Appointment()),
            () => new QueuedAppointmentFinalizer(new ScheduleItemIdentifier(14), new ScheduleItemIdentifier(15)),
            () => new QueuedMatchNotifyMe(new NotifyMeIdentifier(16), new RequestService { RequestServiceID = new RequestServiceIdentifier(17),
                ApplicationUserID = new UserIdentifier(18), Note = "note", ParentSubjectCategoryName = "Maths", SubjectCategoryName = "Algebra" }),
            () => new QueuedPropagateResource(new ResourceInstance(), 19),
            () => new QueuedPropagatePerson(Person(20)),
            () => new QueuedMoneyDownload(new UserIdentifier(21), Account, When, Amount, "NO93 8601"),
            () => new QueuedMoneyDownloadAudit(new UserIdentifier(22), Amount, "NO93 8602", new BigIdentifier(23), new AccountIdentifier(24), When, Account),
            () => new QueuedReturnMoneyDownload(new UserIdentifier(25), Amount, "NO93 8603", new BigIdentifier(26), new AccountIdentifier(27), When, Account),
            () => new QueuedMoneyDownloadConfirmation(Confirmation()),
            () => new QueuedDownloadPayPalFile(28),
            () => new QueuedCommitPayPalItem(new UserIdentifier(29), new TransactionIdentifier(30), "PP-REF"),
            () => new QueuedDelayedTransaction(new TransactionIdentifier(31), new TransactionRules()),
            () => new QueuedDelayedDbTimeLoding(new ProviderIdentifier(32), Amount),
            () => new QueuedProcessMeetingAttendee(new ProviderIdentifier(33), new MeetingAttendanceSummary()),
            () => new QueuedProcessAuditedMeeting(new ExternalMeetingIdentifier(34)),
            () => new QueuedNotifyMeetingStart(new ScheduleItemIdentifier(35)),
            () => new QueuedExpireAppointment(new ScheduleItemIdentifier(36)),
            () => new QueuedFeedbackRequired(new ScheduleItemIdentifier(37)),
            () => new QueuedDropResourceInstance((ResourceInstanceIdentifier)38L),
            () => new QueuedReportAbuseItem(new UserIdentifier(39), new UserIdentifier(40), "spam", "twice"),
            () => new QueuedRequestServicApprove(new RequestServiceIdentifier(41)),
            () => new QueuedServiceRequest(new RequestServiceIdentifier(42)),
            () => new QueuedWantedLinkService(new ResponseServiceIdentifier(43), new UserIdentifier(44)),
            () => new QueuedUserMessage("Sender", "Recipient", "s@q.example", "r@q.example", "Hello", "Message"),
            () => new QueuedSendRegisterUser(Registration()),
            () => new QueuedRegisterUser(new UserIdentifier(45), Registration()),
            () => new QueuedResetPassword(new ResetPasswordToken { ResetPasswordRequestID = new BigIdentifier(46), UserName = "kari", Password = "pw" }),
            () => new QueuedSendJoinMeetingMail(JoinMeeting()),
            () => new QueuedTickertapeMail(Tickertape()),
            () => new QueuedProviderFriendlyUrlMail(FriendlyUrl()),
        }.ToDictionary(f => f().GetType());

        /// <summary>
        /// Each row holds the full name of a concrete QueuedItem subclass. The theory finds that
        /// name among the Factories keys, which come from each factory's own result type. A new
        /// item class without a factory therefore fails on Single instead of being skipped
        /// silently.
        /// </summary>
        public static IEnumerable<object[]> ItemClasses()
        {
            // Only the assembly that declares QueuedItem is searched, and abstract classes are
            // left out because they cannot be built.
            return typeof(QueuedItem).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(QueuedItem)) && !t.IsAbstract)
                .Select(t => new object[] { t.FullName });
        }

        // Carried on the queue packet, not in the item data; or stamped with the time when written.
        static readonly string[] NotSerialized = { "TickertapeMailToken.PrincipalID", "ProviderFriendlyUrlMailToken.PrincipalID", "ResetPasswordToken.CreatedTime" };

        /// <summary>
        /// Compares two object graphs by value. Nulls must match on both sides, and other value
        /// types and strings use Equals. Enumerables are compared element by element in order, and
        /// any other object through its public non-indexed properties, minus those in
        /// NotSerialized. The path grows by ".Name" per property and "[n]" per element, so a
        /// failure message names the place where the two sides differ.
        /// </summary>
        static void AssertSameFields(object expected, object actual, string path)
        {
            if (expected == null || actual == null)
            {
                Assert.True(expected == actual, path + " is null on one side only");
                return;
            }
            Type type = expected.GetType();
            Assert.Equal(type, actual.GetType());
            // DateTime is a value type, so it has to be tested before the general value-type
            // branch; DateTime.Equals ignores Kind, hence the extra Kind check.
            if (expected is DateTime)
                Assert.True(expected.Equals(actual) && ((DateTime)expected).Kind == ((DateTime)actual).Kind, path + ": " + expected + " != " + actual);
            else if (type.IsValueType || expected is string)
                Assert.True(expected.Equals(actual), path + ": " + expected + " != " + actual);
            else if (expected is IEnumerable)
            {
                // Both sequences are materialized so the counts can be checked first and the
                // elements then paired by position.
                var left = ((IEnumerable)expected).Cast<object>().ToList();
                var right = ((IEnumerable)actual).Cast<object>().ToList();
                Assert.True(left.Count == right.Count, path + " count");
                for (int n = 0; n < left.Count; n++)
                    AssertSameFields(left[n], right[n], path + "[" + n + "]");
            }
            else
                foreach (var property in type.GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                    if (!NotSerialized.Contains(property.DeclaringType.Name + "." + property.Name))
                        AssertSameFields(property.GetValue(expected), property.GetValue(actual), path + "." + property.Name);
        }

        /// <summary>
        /// Asserts that exactly one packet was added since the count was taken, and returns the
        /// packet found at index before, where an appended packet lands.
        /// </summary>
        static QueuedItemPacket Added(int before)
        {
            Assert.Equal(before + 1, QueueProvider.Packets.Count);
            return QueueProvider.Packets[before];
        }

        [Fact]
        public void EnqueueCallsPutTheItemsPacketOnTheQueue()
        {
            var activation = new DateTime(2032, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // Each pair holds an enqueue call and a separately built item expected to equal the
            // queued one; the packet bytes are compared against Create on that second item.
            var calls = new List<Tuple<Func<ServiceResponse>, QueuedItem>>();
            Action<Func<ServiceResponse>, QueuedItem> add = (call, expected) => calls.Add(Tuple.Create(call, expected));
            add(() => QueueManager.Enqueue(new QueuedUserMessage("Sam", "Rut", "s@q.example", "r@q.example", "Hi", "Text")), new QueuedUserMessage("Sam", "Rut", "s@q.example", "r@q.example", "Hi", "Text"));
            // Only this call passes an explicit activation time, which the loop checks for
            // ExpireAppointment packets.
            add(() => QueueManager.Enqueue(new QueuedExpireAppointment(new ScheduleItemIdentifier(52)), activation), new QueuedExpireAppointment(new ScheduleItemIdentifier(52)));
            add(() => QueueManager.EnqueueMoneyDownloadConfirmation(Confirmation()), new QueuedMoneyDownloadConfirmation(Confirmation()));
            add(() => QueueManager.EnqueueSendRegisterUser(Registration()), new QueuedSendRegisterUser(Registration()));
            add(() => QueueManager.EnqueueSendJoinMeetingMail(JoinMeeting()), new QueuedSendJoinMeetingMail(JoinMeeting()));
            add(() => QueueManager.EnqueueProviderFriendlyUrlMail(FriendlyUrl()), new QueuedProviderFriendlyUrlMail(FriendlyUrl()));
            add(() => QueueManager.EnqueueTickertapeMail(Tickertape()), new QueuedTickertapeMail(Tickertape()));
            add(() => QueueManager.EnqueueDownloadPayPalFile(53), new QueuedDownloadPayPalFile(53));
            add(() => QueueManager.EnqueueReturnMoneyDownload(new UserIdentifier(54), Amount, "B1", new BigIdentifier(55), new AccountIdentifier(56), When, Account),
                new QueuedReturnMoneyDownload(new UserIdentifier(54), Amount, "B1", new BigIdentifier(55), new AccountIdentifier(56), When, Account));
            add(() => QueueManager.EnqueueMoneyDownloadAudit(new UserIdentifier(57), Amount, "B2", new BigIdentifier(58), new AccountIdentifier(59), When, Account),
                new QueuedMoneyDownloadAudit(new UserIdentifier(57), Amount, "B2", new BigIdentifier(58), new AccountIdentifier(59), When, Account));
            add(() => QueueManager.EnqueueMoneyDownload(new UserIdentifier(60), Account, When, Amount, "B3"), new QueuedMoneyDownload(new UserIdentifier(60), Account, When, Amount, "B3"));
            add(() => QueueManager.EnqueueDropResourceInstance((ResourceInstanceIdentifier)61L), new QueuedDropResourceInstance((ResourceInstanceIdentifier)61L));
            add(() => QueueManager.EnqueuePropagatePerson(Person(62)), new QueuedPropagatePerson(Person(62)));
            add(() => QueueManager.EnqueuePropagateResource(new ResourceInstance(), 63), new QueuedPropagateResource(new ResourceInstance(), 63));
            add(() => QueueManager.EnqueueDelayedTransactionHandler(new TransactionIdentifier(64), new TransactionRules()),
                new QueuedDelayedTransaction(new TransactionIdentifier(64), new TransactionRules()));

            foreach (var call in calls)
            {
                // The count is taken before each call so Added can tell that this call, and no
                // other, wrote one packet.
                int before = QueueProvider.Packets.Count;
                // A successful enqueue is expected to answer OK, compared through the response's
                // text form.
                Assert.Equal(ResponseCode.OK.ToString(), call.Item1().ToString());
                var packet = Added(before);
                Assert.Equal(call.Item2.ItemType, packet.ItemType);
                // Every item enqueued here is expected to be written with schema version 1.0.0.
                Assert.True(packet.SchemaVersion.Equals(1, 0, 0));
                // Matching raw bytes against a fresh Create requires serialization to depend only
                // on the item's values and to give the same bytes each time.
                Assert.Equal(QueuedItemPacket.Create(call.Item2).Data, packet.Data);
                if (packet.ItemType == QueuedItemType.ExpireAppointment)
                    Assert.Equal(activation, packet.ActivationTime);
                // MoneyDownloadAudit is expected to be deferred by 32 days from enqueue time. The
                // upper bound is computed after the enqueue, and the lower bound allows a minute
                // between the two: enqueued at T and checked at T+2 s, the window runs from T+32
                // d−58 s to T+32 d+2 s.
                if (packet.ItemType == QueuedItemType.MoneyDownloadAudit)
                    Assert.InRange(packet.ActivationTime, DateTime.UtcNow.AddDays(32).AddMinutes(-1), DateTime.UtcNow.AddDays(32));
                // Mail tokens with a PrincipalID are expected to copy it onto the packet; 4102 and
                // 4103 are the values set in Tickertape() and FriendlyUrl().
                if (packet.ItemType == QueuedItemType.SendTickertapeMail)
                    Assert.Equal(4102L, packet.PrincipalID.NativeValue);
                if (packet.ItemType == QueuedItemType.SendProviderFriendlyUrlMail)
                    Assert.Equal(4103L, packet.PrincipalID.NativeValue);
            }
        }

        [Fact]
        public void PacketDeserializesIntoTheEnqueuedItem()
        {
            var item = new QueuedWantedLinkService(new ResponseServiceIdentifier(71), new UserIdentifier(72));
            int before = QueueProvider.Packets.Count;
            // Enqueue of a fully assigned item is expected to succeed, which IsValid reports.
            Assert.True(QueueManager.Enqueue(item).IsValid);
            var packet = Added(before);
            AssertSameFields(item, packet.Deserialize(), "item");

            packet.Data[8] = 250; // the item type byte, after the schema version
            // With the type byte overwritten, Deserialize is expected to fall back to
            // GenericQueuedItem instead of throwing.
            Assert.IsType<GenericQueuedItem>(packet.Deserialize());
        }

        [Fact]
        public void FailureToSerializeIsLoggedAndAnswersDatabaseNotFound()
        {
            // Both counts are taken first so only packets and audit entries from this call are
            // inspected.
            int packets = QueueProvider.Packets.Count, events = AuditProvider.Events.Count;
            // An item built with its parameterless constructor cannot be serialized. Enqueue is
            // expected to catch that, log it and answer DatabaseNotFound without adding a packet.
            var response = QueueManager.Enqueue(new QueuedSendJoinMeetingMail());

            Assert.Equal(ResponseCode.DatabaseNotFound.ToString(), response.ToString());
            Assert.Equal(packets, QueueProvider.Packets.Count);
            // Single requires exactly one new audit entry naming the item class.
            var entry = AuditProvider.Events.Skip(events).Single(e => e.Details.Contains(typeof(QueuedSendJoinMeetingMail).FullName));
            Assert.Equal("Task Queue", entry.Class);
            Assert.Equal(EventLogEntryCategory.Moderate, entry.Category);
            Assert.Contains("Attempt to serialize unassigned", entry.Details);
        }

        [Theory]
        [MemberData(nameof(ItemClasses))]
        public void EveryItemClassRoundTripsThroughItsPacket(string className)
        {
            // Single also throws when a listed class has no factory, which fails that theory case.
            var item = Factories.Single(f => f.Key.FullName == className).Value();
            var packet = QueuedItemPacket.Create(item);

            Assert.Equal(item.ItemType, packet.ItemType);
            AssertSameFields(item, packet.Deserialize(), className);
        }

        [Fact]
        public void GuardsRefuseUnassignedItemsAndBadArguments()
        {
            // Unlike Enqueue, which turns this failure into a DatabaseNotFound response, Create on
            // an unassigned item is expected to throw.
            Assert.Throws<InvalidOperationException>(() => QueuedItemPacket.Create(new QueuedReportAbuseItem()));
            Assert.Throws<ArgumentNullException>(() => QueueManager.Enqueue(null));
            Assert.Throws<ArgumentException>(() => QueueManager.EnqueueDropResourceInstance(ResourceInstanceIdentifier.Null));
            Assert.Throws<ArgumentNullException>(() => QueueManager.EnqueueDropResourceInstances(null));
            Assert.Throws<ArgumentNullException>(() => QueueManager.EnqueuePropagatePerson(null));
            // A person with a negative user ID is refused as an argument instead of being queued.
            Assert.Throws<ArgumentException>(() => QueueManager.EnqueuePropagatePerson(Person(-1)));

            int before = QueueProvider.Packets.Count;
            // Null identifiers in a batch are expected to be skipped, not refused: only 81 and 82
            // become packets, in input order.
            var ids = new[] { ResourceInstanceIdentifier.Null, (ResourceInstanceIdentifier)81L, ResourceInstanceIdentifier.Null, (ResourceInstanceIdentifier)82L };
            Assert.True(QueueManager.EnqueueDropResourceInstances(ids).IsValid);
            Assert.Equal(new[] { 81L, 82L }, QueueProvider.Packets.Skip(before).Select(p => ((QueuedDropResourceInstance)p.Deserialize()).Target.NativeValue));
        }
    }
}
