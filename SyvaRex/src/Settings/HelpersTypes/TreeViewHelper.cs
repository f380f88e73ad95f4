using System.Windows.Forms;

namespace SyvaRex.Settings.HelpersTypes
{
}
