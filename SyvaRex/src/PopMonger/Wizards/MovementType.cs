/*
 * The two movement directions: Back is 0 and Next is 1.
 */
namespace SyvaRex.PopMonger.Wizards
{
    public enum MovementType : int
    {
        Back,

        Next
    }
}
