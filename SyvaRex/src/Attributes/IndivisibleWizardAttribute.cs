/*
 * Marks a page as a step of a wizard that is done as a whole (the new mailbox wizard): leaving it
 * with changes asks whether to discard the wizard's work.
 */
namespace SyvaRex.Attributes
{
  using System;

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
  public class IndivisibleWizardAttribute : Attribute
  {
    public IndivisibleWizardAttribute()
    {
    }
  }
}
