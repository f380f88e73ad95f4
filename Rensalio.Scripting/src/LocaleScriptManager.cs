/*
 * Fetches resource strings by name; PhpObject names the text Prepare puts first in each generated
 * PHP script.
 */
namespace Rensalio.Scripting
{
    public static class LocaleScriptManager
    {
        public const string PhpObject = "PHPObject";
        public static string GetLocalizedString(string name)
        {
            return Rensalio.Scripting.Resources.TextResource.ResourceManager.GetString(name);
        }
    }
}
