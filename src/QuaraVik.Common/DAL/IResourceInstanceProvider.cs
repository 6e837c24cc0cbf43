/*
 * Declares chunked storage of resource instances. A caller opens one for writing to get an
 * identifier, appends chunks, closes it and confirms it against a context. Reading back proceeds
 * chunk by chunk from an Int64 offset, with BLOBReadState returned each time. Reads and writes
 * carry a principal Guid. Drop and DropOldData do not, and DropOldData works by type and time.
 */
using System;

namespace QuaraVik.Common.DAL
{
    public interface IResourceInstanceProvider
    {
        // resource instances
        ServiceResponse OpenForWrite(ResourceInstance resourceInstance, out ResourceInstanceIdentifier newID);
        ServiceResponse AppendChunk(ResourceInstanceIdentifier resourceInstanceID, Guid principal, byte[] buffer, int length);
        ServiceResponse CloseForWrite(ResourceInstanceIdentifier resourceInstanceID, Guid principal);

        ServiceResponse Confirm(ResourceInstanceIdentifier resourceInstanceID, Guid principal, ResourceInstanceContext instanceContext,string contextID);

        ServiceResponse Get(ResourceInstanceIdentifier resourceInstanceID, Guid principal, out ResourceInstance result);
        ServiceResponse ReadChunk(ResourceInstanceIdentifier resourceInstanceID, Guid principal, byte[] buffer, Int64 readOffset, out BLOBReadState state);

        ServiceResponse Drop(ResourceInstanceIdentifier resourceInstanceID);
        ServiceResponse DropOldData(ResourceInstanceType type, DateTime effectiveTime);
    }
}
