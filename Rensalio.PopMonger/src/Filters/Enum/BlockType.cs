/*
 * Two block kinds; Simple, being zero, is the default value.
 */
namespace Rensalio.PopMonger.Filters.Enum
{
    public enum BlockType
    {
        Simple,
        Composite
    }
}
