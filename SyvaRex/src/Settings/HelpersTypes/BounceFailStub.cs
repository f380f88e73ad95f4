/*
 * Declares an empty internal class with no fields or members.
 */
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.Retanslator.Events;

namespace SyvaRex.Settings.HelpersTypes
{
    class BounceFailStub
    {
    }
}
