namespace SyvaRex.OutBounds.HelperTypes
{
    class OutBoundsMailStub
    {
        public OutBoundsMailStub()
        {
        }
    }
}
