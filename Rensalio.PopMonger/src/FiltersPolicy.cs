namespace Rensalio.PopMonger
{
    /// <summary>
    /// Define filters policy: all or any filter
    /// </summary>
    public enum FiltersPolicy
    {
        All,
        Any,
    }
}
