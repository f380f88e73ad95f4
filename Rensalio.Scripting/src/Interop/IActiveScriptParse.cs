using System;
using System.Runtime.InteropServices;

namespace Rensalio.Scripting.Interop
{
    [Guid("BB1A2AE2-A4F9-11CF-8F20-00805F2CD064"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IActiveScriptParse
    {
        [PreserveSig]
        void InitNew();

        [PreserveSig]
        void AddScriptlet(
            string defaultName,
            string code,
            string itemName,
            string subItemName,
            string eventName,
            string delimiter,
            int sourceContextCookie,
            uint startingLineNumber,
            uint flags,
            out string name,
            out System.Runtime.InteropServices.ComTypes.EXCEPINFO info);

        // context is IUnknown* of the context object, pvarResult is VARIANT*
        [PreserveSig]
        void ParseScriptText(
            string code,
            string itemName,
            IntPtr context,
            string delimiter,
            int sourceContextCookie,
            uint startingLineNumber,
            uint flags,
            IntPtr pvarResult,
            out System.Runtime.InteropServices.ComTypes.EXCEPINFO info);
    }
}
