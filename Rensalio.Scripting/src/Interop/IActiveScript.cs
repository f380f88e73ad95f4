/*
 * Declares the Windows Active Scripting engine interface for COM interop, along with its state,
 * thread-state and named-item flag enums. Every method carries PreserveSig and returns void. The
 * runtime therefore turns no failure HRESULT into an exception, and callers get no status value
 * back.
 */
using System;
using System.Runtime.InteropServices;

namespace Rensalio.Scripting.Interop
{
    /// <summary>
    /// Methods must stay in this order. Calls through an IUnknown-based interface go by vtable
    /// slot, so moving or removing a method shifts every later slot and invokes the wrong native
    /// method.
    /// </summary>
    [Guid("BB1A2AE1-A4F9-11CF-8F20-00805F2CD064"), 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IActiveScript
    {
        [PreserveSig]
        void SetScriptSite([In] IActiveScriptSite pass);

        /// <summary>
        /// MarshalAs LPStruct passes the Guid as a pointer to a GUID, which is how the native
        /// method receives an interface identifier.
        /// </summary>
        [PreserveSig]
        void GetScriptSite([In, MarshalAs(UnmanagedType.LPStruct)] Guid reffId, [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);

        [PreserveSig]
        void SetScriptState([In] SCRIPTSTATE ss);

        [PreserveSig]
        void GetScriptState(out SCRIPTSTATE pssState);

        [PreserveSig]
        void Close();

        [PreserveSig]
        void AddNamedItem(
            string pstrName, SCRIPTITEM dwFlags);
        
        [PreserveSig]
        void AddTypeLib(
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid rguidTypeLib, int dwMajor, int dwMinor, int dwFlags);

        [PreserveSig]
        void GetScriptDispatch(
            string pstrItemName, 
            [Out, MarshalAs(UnmanagedType.IDispatch)] out object ppdisp);

        [PreserveSig]
        void GetCurrentScriptThreadID(
            out int pstidThread);

        // pstidThread is SCRIPTTHREADID
        [PreserveSig]
        void GetScriptThreadID(int dwWin32ThreadId, out int pstidThread);
        
        // stidThread is SCRIPTTHREADID
        // pstsState is SCRIPTTHREADSTATE
        [PreserveSig]
        void GetScriptThreadState(int stidThread, out SCRIPTTHREADSTATE pstsState);
        
        // stidThread is SCRIPTTHREADID

        [PreserveSig]
        void InterruptScriptThread(
            int stidThread, 
            System.Runtime.InteropServices.ComTypes.EXCEPINFO pexcepinfo, 
            int dwFlags);

        [PreserveSig]
        void Clone(out IActiveScript ppscript);
    }

    /// <summary>
    /// Values mirror the native constants rather than the declaration order: INITIALIZED is 5
    /// although it is listed second. Compare states by name and do not rely on numeric sequence.
    /// </summary>
    internal enum SCRIPTSTATE
    {
        SCRIPTSTATE_UNINITIALIZED = 0,
        SCRIPTSTATE_INITIALIZED = 5,
        SCRIPTSTATE_STARTED = 1,
        SCRIPTSTATE_CONNECTED = 2,
        SCRIPTSTATE_DISCONNECTED = 3,
        SCRIPTSTATE_CLOSED = 4
    };


    internal enum SCRIPTTHREADSTATE
    {
        SCRIPTTHREADSTATE_NOTINSCRIPT = 0,
        SCRIPTTHREADSTATE_RUNNING = 1
    };


    /// <summary>
    /// Bit flags that may be OR-ed together for AddNamedItem; each member must keep its native bit
    /// value.
    /// </summary>
    [Flags]
    internal enum SCRIPTITEM
    {
        SCRIPTITEM_ISVISIBLE = 0x00000002,
        SCRIPTITEM_ISSOURCE = 0x00000004,
        SCRIPTITEM_GLOBALMEMBERS = 0x00000008,
        SCRIPTITEM_ISPERSISTENT = 0x00000040,
        SCRIPTITEM_CODEONLY = 0x00000200,
        SCRIPTITEM_NOCODE = 0x00000400,
        /// <summary>
        /// Union of every flag above: 0x2|0x4|0x8|0x40|0x200|0x400 = 0x64E.
        /// </summary>
        SCRIPTITEM_ALL_FLAGS = SCRIPTITEM_ISVISIBLE | SCRIPTITEM_ISSOURCE | 
                             SCRIPTITEM_GLOBALMEMBERS | SCRIPTITEM_ISPERSISTENT | 
                             SCRIPTITEM_CODEONLY | SCRIPTITEM_NOCODE
    };
}
