// Stand-in for SQL Server: part of the in-memory QuaraVik.SqlServer assembly that replaces the SQL Server data access layer
// here. Its tables are plain public collections that the tests and the example fill; it is not the real database code.

using System;
using System.Collections.Generic;
using QuaraVik.Common;
using QuaraVik.TaskQueue;
using QuaraVik.TaskQueue.DAL;

namespace QuaraVik.SqlServer
{
    /// <summary>
    /// Keeps the enqueued packets in memory, in the order they came.
    /// </summary>
    public class QueueProvider : IQueueProvider
    {
        public static readonly List<QueuedItemPacket> Packets = new List<QueuedItemPacket>();

        public ServiceResponse Enqueue(QueuedItemPacket packet, out QueuedItemIdentifier newID)
        {
            lock (Packets)
            {
                newID = new QueuedItemIdentifier(Packets.Count + 1);
                packet.ID = newID;
                Packets.Add(packet);
            }
            return ServiceResponse.OK;
        }

        public ServiceResponse Dequeue(DequeueMode mode, out QueuedItemPacket packet) => throw new NotImplementedException();
        public ServiceResponse Verify(QueuedItemIdentifier itemID) => throw new NotImplementedException();
        public ServiceResponse Requeue(QueuedItemIdentifier itemID, DateTime activationTime, string log) => throw new NotImplementedException();
        public ServiceResponse Fail(QueuedItemIdentifier itemID, string log) => throw new NotImplementedException();
        public ServiceResponse Error(QueuedItemIdentifier itemID, string log) => throw new NotImplementedException();
    }
}
