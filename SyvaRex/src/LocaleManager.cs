/*
 * Returns the string stored under a key in the TextResource resources; unknown keys give null.
 */
using System.Text;

using SyvaRex.Resources;
using System.Resources;

namespace SyvaRex
{
    public static class LocaleManager
    {
        public static string GetLocalizedString(string name)
        {
            return TextResource.ResourceManager.GetString(name);
        }
    }
}
