/*
 * Frame kinds: Script frames are compiled verbatim; Text frames pass through the formatter.
 */
namespace Rensalio.Scripting
{
    public enum ScriptFrameType
    {
        Text,
        Script,
    }
}
