// Stand-in for LumiSoft.Net's IMAP_FetchItem_Flags (the LumiSoft.Net library is not served):
// the items a FETCH asks for.
using System;

namespace LumiSoft.Net.IMAP
{
    [Flags]
    public enum IMAP_FetchItem_Flags
    {
        UID = 1,
        Size = 2,
        InternalDate = 4,
        MessageFlags = 8,
        Header = 16,
        Message = 32,
        Envelope = 64,
        BodyStructure = 128
    }
}
