using System.Windows.Forms;

namespace SyvaRex.Components
{
    /// <summary>
    /// The "show password" check box: it changes how a password is shown, not the page's data,
    /// so ControlsChecker does not count it as a change.
    /// </summary>
    public class CheckBoxPassword : CheckBox
    {
    }
}
