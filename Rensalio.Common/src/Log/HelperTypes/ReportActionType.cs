/*
 * Lists three kinds of report change: Insert, Update or Delete.
 */
namespace Rensalio.Common.Log.HelperTypes
{
    public enum ReportActionType
    {
        Insert,
        Update,
        Delete
    }
   
}
