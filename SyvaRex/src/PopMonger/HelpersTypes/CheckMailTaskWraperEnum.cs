/*
 * Marks an item as Task, Filter or Action: 0, 1 and 2.
 */
namespace SyvaRex.PopMonger.HelpersTypes
{
    public enum CheckMailTaskWraperEnum : int
    {
        Task,

        Filter,

        Action
    }
}
