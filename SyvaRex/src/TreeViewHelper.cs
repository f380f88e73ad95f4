using System.Windows.Forms;

namespace SyvaRex
{
}
