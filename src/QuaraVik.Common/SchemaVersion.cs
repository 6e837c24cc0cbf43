using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents the version of a serialization schema.
    /// </summary>
    [Serializable]
    public struct SchemaVersion
    {
        const long MajorFactor = 1000000000000L;
        const long MinorFactor = 1000000L;

        int _major;
        int _minor;
        int _build;

        public SchemaVersion(int major, int minor, int build)
        {
            _major = major;
            _minor = minor;
            _build = build;
        }

        /// <summary>
        /// Builds an instance from its decimal form (see <see cref="ToDecimalForm"/>).
        /// </summary>
        public SchemaVersion(long decimalForm)
        {
            _major = (int)(decimalForm / MajorFactor);
            _minor = (int)(decimalForm % MajorFactor / MinorFactor);
            _build = (int)(decimalForm % MinorFactor);
        }

        /// <summary>
        /// Gets the version as one number: major, minor and build in six decimal digits each.
        /// </summary>
        public long ToDecimalForm()
        {
            return _major * MajorFactor + _minor * MinorFactor + _build;
        }

        public bool Equals(int major, int minor, int build)
        {
            return _major == major && _minor == minor && _build == build;
        }
    }
}
