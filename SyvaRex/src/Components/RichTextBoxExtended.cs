using System.Windows.Forms;

namespace SyvaRex.Components
{
    /// <summary>
    /// A rich text box for plain text: what is pasted into it comes in as plain text.
    /// </summary>
    public class RichTextBoxExtended : RichTextBox
    {
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
            {
                if (Clipboard.ContainsText())
                {
                    SelectedText = Clipboard.GetText(TextDataFormat.UnicodeText);
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
