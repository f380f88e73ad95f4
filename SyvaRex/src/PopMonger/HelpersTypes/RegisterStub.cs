/*
 * An empty internal class with only a parameterless constructor and no state.
 */
namespace SyvaRex.PopMonger.HelpersTypes
{
    class RegisterStub
    {
        public RegisterStub() { }
    }
}
