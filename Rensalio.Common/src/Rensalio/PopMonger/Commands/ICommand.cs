/*
 * The contract for a unit of work that runs through its parameterless Run method.
 */
namespace Rensalio.PopMonger.Commands
{
    public interface ICommand
    {
        void Run();
    }
}
