using System.ComponentModel;
using System.Windows.Forms;

namespace SyvaRex.Components
{
    /// <summary>
    /// The error provider of the pages: its icon stays still instead of blinking.
    /// </summary>
    public class ErrorProviderFixed : ErrorProvider
    {
        public ErrorProviderFixed()
        {
            BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }

        public ErrorProviderFixed(IContainer container)
            : base(container)
        {
            BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }
    }
}
