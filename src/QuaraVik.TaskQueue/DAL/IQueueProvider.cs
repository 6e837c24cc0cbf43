using System;
using QuaraVik.Common;

namespace QuaraVik.TaskQueue.DAL {
    /// <summary>
    /// Contract for queue storage. Each call reports its outcome through the returned
    /// ServiceResponse. Under C# out rules, Enqueue and Dequeue implementations must assign newID
    /// and packet on every normal return, including unsuccessful ones. Enqueue hands out the item
    /// ID, and Verify, Requeue, Fail and Error take that ID back. According to their itemID docs,
    /// those last three all remove the item from QueueProcessing. Only Requeue adds an
    /// activationTime, the earliest moment the packet may run again.
    /// </summary>
    public interface IQueueProvider {
        /// <summary>
        /// Enqueue a packet.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="packet">Packet to enqueue.</param>
        /// <param name="newID">Newly assigned ID.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Enqueue (QueuedItemPacket packet, out QueuedItemIdentifier newID);
        /// <summary>
        /// Dequeue a packet.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="mode">Mode to dequeue in.</param>
        /// <param name="packet">Dequeued packet.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Dequeue (DequeueMode mode, out QueuedItemPacket packet);
        /// <summary>
        /// Verifies if a packet is still in queue.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="itemID">ID of item to verify.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Verify (QueuedItemIdentifier itemID);
        /// <summary>
        /// Requeues a packet.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="itemID">Set to remove from QueueProcessing.</param>
        /// <param name="activationTime">Earliest new time to process packet.</param>
        /// <param name="log">Details of the requeue.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Requeue (QueuedItemIdentifier itemID,
                                 DateTime activationTime,
                                 string log);
        /// <summary>
        /// Fails a packet.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="itemID">Set to remove from QueueProcessing.</param>
        /// <param name="log">Details of the failure.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Fail (QueuedItemIdentifier itemID, string log);
        /// <summary>
        /// Errors a packet.
        /// WARN: This is a sync method and should NOT interact with the
        /// processor, including network style processor
        /// </summary>
        /// <param name="itemID">Set to remove from QueueProcessing.</param>
        /// <param name="log">Details of the error.</param>
        /// <returns>A Response Object.</returns>
        ServiceResponse Error (QueuedItemIdentifier itemID, string log);
    }
}
