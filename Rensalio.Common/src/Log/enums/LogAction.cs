/*
 * The Insert or Update marker carried by mail and session report records.
 */
namespace Rensalio.Common.Log.enums
{
    public enum LogAction
    {
        Insert,
        Update
    }
}
