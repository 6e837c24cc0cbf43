/*
 * Holds the fixed and formatted message texts used for errors in this assembly.
 */
using System;
using RenteNor.Library.Policy;

namespace QuaraVik.Common
{
    internal static class EnvironmentMessage
    {
        public const string InstanceReadOnly = "The instance is read-only.";
        public const string SchemaVersionNotSupported = "Schema version not supported.";

        internal static string CouldNotResolveSystemProperty(SystemProperty property)
        {
            return string.Format("Could not resolve System Property \"{0}\".", property.Name);
        }

        internal static string UnknownIdentifierType(IdentifierType idtype)
        {
            // For an undefined value Enum.GetName returns null, which string.Format renders as
            // empty quotes, so the number in brackets is the part that always identifies the
            // value.
            return string.Format("Unrecognised {0}: \"{1}\" ({2}).", typeof(IdentifierType).FullName, Enum.GetName(typeof(IdentifierType), idtype), (int)idtype);
        }
    }
}
