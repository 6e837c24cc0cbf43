/*
 * Declares NoteIdentifier, a value type that holds no fields or members.
 */
namespace QuaraVik.Common
{
    public struct NoteIdentifier
    {
    }
}
