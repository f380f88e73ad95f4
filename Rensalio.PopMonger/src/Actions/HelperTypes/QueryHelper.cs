/*
 * Enumerations choosing a data provider, a database action and a field source.
 */
namespace Rensalio.PopMonger.Actions.HelperTypes
{
    public enum ProviderType
    {
        SQL,
        CSV,
        Excel
    }

    public enum ActionTypeDatabase
    {
        Add,
        Update
    }

    public enum FieldType
    {
        Literal,
        Field,
        Sender
    }
}
