/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
namespace SyvaRex.Scheduler.HelperTypes
{
  class SchedulerStub
  {
    #region Constructors
    public SchedulerStub()
    {
      
    }
    #endregion Constructors
  }
}
