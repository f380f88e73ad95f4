/*
 * Marks a page as a step of an editing wizard (the new task wizard): leaving it with changes asks
 * whether to discard the wizard's work.
 */
namespace SyvaRex.Attributes
{
  using System;

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
  public class EditableWizardAttribute : Attribute
  {
    public EditableWizardAttribute()
    {
    }
  }
}
