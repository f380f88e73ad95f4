/*
 * Bit flags naming the operations a mapper supports, combined with |; for example, Load | Update
 * is 3.
 */
using System;

namespace Rensalio.Data
{
    [Flags]
    public enum SupportedActions
    {
        Load = 0x0001,
        Update = 0x0002,
        UpdateSchema = 0x0004
    }
}
