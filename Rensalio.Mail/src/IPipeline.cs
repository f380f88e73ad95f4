/*
 * Declares a two-member pipeline interface: commands are added one at a time, then flushed.
 */
namespace Rensalio.Mail
{
    public interface IPipeline
    {
        void AddCommand(IMailCommand command);

        void Flush();

    }
}
