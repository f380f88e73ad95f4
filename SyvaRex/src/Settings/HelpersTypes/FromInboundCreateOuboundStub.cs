namespace SyvaRex.Settings.HelpersTypes
{
    internal class FromInboundCreateOuboundStub
    {
    }
}
