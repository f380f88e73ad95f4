/*
 * Declares a sealed class that holds one private string, empty by default.
 */
namespace Rensalio.Data
{
    public sealed class ActionRow
    {
        private string _dataBaseColumnName = "";
    }
}
