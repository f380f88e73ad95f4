/*
 * Empty class with only a parameterless constructor; it holds no state.
 */
namespace SyvaRex.Settings.HelpersTypes
{
    class InBoundsStub
    {
        public InBoundsStub()
        {
        }
    }
}
