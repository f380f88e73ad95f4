/*
 * Empty class with only a parameterless constructor; it holds no state.
 */
namespace SyvaRex.OutBounds.HelperTypes
{
    class FromInboundCreateMailStub
    {
        public FromInboundCreateMailStub()
        {
        }
    }
}
