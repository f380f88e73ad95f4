using System;
using System.Runtime.InteropServices;

namespace Rensalio.Scripting.Interop
{
    [Guid("EAE1BA61-A4ED-11cf-8F20-00805F2CD064"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IActiveScriptError
    {
        // GetExceptionInfo is not allowed to throw any exceptions
        [PreserveSig]
        void GetExceptionInfo(out System.Runtime.InteropServices.ComTypes.EXCEPINFO pexcepinfo);

        // All of these parameters are out. GetSourcePosition is not allowed to return failure unless no
        // parameters are returned
        [PreserveSig]
        void GetSourcePosition(out int dwSourceContext, out uint pulLineNumber, out int plCharacterPosition);

        // pbstrSourceLine can be returned NULL
        [PreserveSig]
        void GetSourceLineText(
            out string pbstrSourceLine);
    }

}
