/*
 * An empty internal class with only a parameterless constructor and no state.
 */
namespace SyvaRex.Settings.HelpersTypes
{
    class FromInboundCreateInboundStub
    {
        public FromInboundCreateInboundStub() { }

    }
}
