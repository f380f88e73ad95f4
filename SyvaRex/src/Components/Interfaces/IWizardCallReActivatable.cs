/*
 * Internal contract for an object that can be reactivated through ReActivate.
 */
namespace SyvaRex.Components.Interfaces
{
    interface IWizardCallReActivatable
    {
        void ReActivate();
    }
}
