/*
 * Adds a settable IsService flag to the types that implement it.
 */
namespace Rensalio.Common
{
    public interface IServiceDetectSupport
    {
        bool IsService { get; set; }
    }
}
