using System;
using System.Runtime.InteropServices;

namespace Rensalio.Scripting.Interop
{
    [Guid("DB01A1E3-A42B-11CF-8F20-00805F2CD064"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IActiveScriptSite
    {
        [PreserveSig]
        void GetLCID(out uint id);

        // ppti is ITypeInfo** and may be IntPtr.Zero
        [PreserveSig]
        void GetItemInfo(
            [In, MarshalAs(UnmanagedType.BStr)] string pstrName,
            [In] uint dwReturnMask,
            [Out, MarshalAs(UnmanagedType.IUnknown)] out object item,
            IntPtr ppti);

        [PreserveSig]
        void GetDocVersionString(out string v);

        [PreserveSig]
        void OnScriptTerminate(ref object result,
            ref System.Runtime.InteropServices.ComTypes.EXCEPINFO info);

        // state is SCRIPTSTATE
        [PreserveSig]
        void OnStateChange(uint state);

        // err is IActiveScriptError
        [PreserveSig]
        void OnScriptError([In, MarshalAs(UnmanagedType.IUnknown)] object err);

        [PreserveSig]
        void OnEnterScript();

        [PreserveSig]
        void OnLeaveScript();
    }
}
