/*
 * Gives read access to one message in the script context: its full, body and header text, single
 * header fields, MIME parts and fields with their counts, and the failed address. It also offers
 * actions to save text to a file, send mail, reply and redirect.
 */
namespace Rensalio.Common
{
    /// <summary>
    /// Describes an object that returned as current ScriptObject in context.
    /// </summary>
    /// 
    public interface IScriptObject
    {
        string MessageText
        {
            get;
        }

        string BodyText
        {
            get;
        }

        string HeaderText
        {
            get;
        }

        string HeaderField(string headerName);

        int MIMEPartsCount
        { get; }

        /// <summary>
        /// MIMEPart pairs with MIMEPartsCount; the valid range of numbers is set by implementers.
        /// </summary>
        string MIMEPart(int number);

        int FieldsCount
        { get; }

        string Field(int i);

        string FailedAddress
        { get; }

        void SaveToFile(string file_name, string text_to_save, bool IsAppend);

        void SendMail(string from_address, string to_address, string subject_text, string body_text, string ex_headers);

        void ReplyWithText(string from_address, string subject, string reply_text);

        void RedirectMessage(string address);
    }
}
