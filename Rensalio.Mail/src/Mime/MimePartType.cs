namespace Rensalio.Mail.Mime
{
	/// <summary>
	/// Mime part types.
	/// </summary>
    public enum MimePartType
    {
        /// <summary>
        /// Part is view.
        /// </summary>
        View,

        /// <summary>
        /// Part is file attachment.
        /// </summary>
        Attachment,

        /// <summary>
        /// Part is inline resource.
        /// </summary>
        LinkedResource,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown
    }
}
