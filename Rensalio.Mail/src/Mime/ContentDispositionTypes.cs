namespace Rensalio.Mail.Mime
{
    /// <summary>
    /// This enum represents a type of a content disposition type.
    /// </summary>
    public enum ContentDispositionTypes
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Value of the content disposition type.
        /// </summary>
        Attachment = 1,

        /// <summary>
        /// Value of the content disposition type.
        /// </summary>
        Inline = 2
    }
}
