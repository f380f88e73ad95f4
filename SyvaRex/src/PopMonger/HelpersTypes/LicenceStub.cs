/*
 * An empty licence placeholder type with only a parameterless constructor.
 */
namespace SyvaRex.PopMonger.HelpersTypes
{
  class LicenceStub
  {
    public LicenceStub()
    {
    }
  }
}
