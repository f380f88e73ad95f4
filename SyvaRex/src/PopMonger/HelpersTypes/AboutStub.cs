/*
 * Empty placeholder type with only a public parameterless constructor and no other members.
 */
using Divelements.SandRibbon;

namespace SyvaRex.PopMonger.HelpersTypes
{
  public class AboutStub
  {
    public AboutStub()
    {
    }
  }
}
