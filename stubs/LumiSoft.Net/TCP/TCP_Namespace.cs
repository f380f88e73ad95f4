// Stand-in for LumiSoft.Net's TCP namespace (the LumiSoft.Net library is not served).
// Rensalio.Mail's IMAPClient names the namespace in a using line and uses nothing of it;
// a namespace exists in an assembly only with a type in it.
namespace LumiSoft.Net.TCP
{
    internal static class TCP_Namespace
    {
    }
}
