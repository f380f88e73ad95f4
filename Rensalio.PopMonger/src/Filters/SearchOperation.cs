/*
 * Logical operators between filter conditions; None is the zero default.
 */
namespace Rensalio.PopMonger.Filters
{
    public enum SearchOperation
    {
        None,
        AND,
        OR,
        NOT,
        XOR
    }
}
