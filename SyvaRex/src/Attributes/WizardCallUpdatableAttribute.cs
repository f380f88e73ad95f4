/*
 * Declares a marker attribute without members, allowed at most once per class.
 */
namespace SyvaRex.Attributes
{
  using System;
  using SyvaRex.Components;

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public class WizardCallUpdatableAttribute : Attribute
  {
    public WizardCallUpdatableAttribute()
    {
    }
  }
}
