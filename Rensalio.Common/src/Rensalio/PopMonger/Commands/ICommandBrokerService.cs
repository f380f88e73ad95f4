namespace Rensalio.PopMonger.Commands
{
    /// <summary>
    /// Describes broker service that manages commands queue.
    /// </summary>
    /// 
    public interface ICommandBrokerService
    {
        void Enqueue(ICommand command);
        void Free();
        void Restart();

    }
}
