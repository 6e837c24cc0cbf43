using System.IO;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents a stored resource (an uploaded file) instance.
    /// </summary>
    public class ResourceInstance
    {
        /// <summary>
        /// Writes nothing, so Deserialize reads nothing back and BinaryLengthHint stays 0.
        /// </summary>
        public void Serialize(Stream stream)
        {
        }

        public static ResourceInstance Deserialize(Stream stream)
        {
            return new ResourceInstance();
        }

        public int BinaryLengthHint
        {
            get { return 0; }
        }
    }
}
