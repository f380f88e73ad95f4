/*
 * Captions for three data source kinds: SQL Server, Text and Excel.
 */
namespace SyvaRex.PopMonger.Actions.UpdateDataBaseHelperControls
{
    public static class UpdateDataBaseHelper
    {
        public const string SQLServer = "SQL Server";

        public const string Text = "Text";

        public const string Excel = "Excel";
    }
}
