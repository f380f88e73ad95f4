/*
 * Records a control's editable value when a ControlState is built and later tells whether that
 * control now holds something different. The constructor and Change test the control types in the
 * same order, so each type is compared against exactly the field the constructor filled. A
 * ControlState has to be checked against the control it was built from, because nothing here ties
 * it to that instance.
 */
namespace SyvaRex.Components
{
  using System.Windows.Forms;
  using SyvaRex.PopMonger.FilterControl;
  using Microsoft.ConsultingServices.HtmlEditor;

  public sealed class ControlState
  {
    /// <summary>
    /// Starts empty, so types that store only a flag, an index or a number leave it unused rather
    /// than null.
    /// </summary>
    private string _text = "";
    private bool _checked;
    private int _index;
    private decimal _value;

    public ControlState(Control control)
    {
      // store state of editing (not empty) controls
      if (control is TextBox)
      {
        _text = (control as TextBox).Text;
      }
      else if (control is RichTextBox)
      {
        _text = (control as RichTextBox).Text;
      }
      else if (control is CheckBox)
      {
        _checked = (control as CheckBox).Checked;
      }
      else if (control is RadioButton)
      {
        _checked = (control as RadioButton).Checked;
      }
      else if (control is ComboBox)
      {
        _index = (control as ComboBox).SelectedIndex;
      }
      else if (control is NumericUpDown)
      {
        _value = (control as NumericUpDown).Value;
        // The child at index 1 is compared too, so text shown in the box that differs while Value
        // stays the same still counts as a change.
        _text = (control as NumericUpDown).Controls[1].Text;
      }
      else if (control is HtmlEditorControl)
      {
        // The HTML and the plain text are joined into one string, so an edit to either one changes
        // the snapshot.
        _text = (control as HtmlEditorControl).InnerHtml +
                (control as HtmlEditorControl).PlainText;
      }
      else if (control is FilterLayoutPanel)
      {
        _text = (control as FilterLayoutPanel).ToString();
      }
      else if (control is CoolToolStrip)
      {
        _text = (control as CoolToolStrip).ToString();
      }
    }

    public bool Change(Control control)
    {
      // A disabled control never reports a change, whatever its value.
      if (!control.Enabled)
      {
        return false;
      }

      if (control is TextBox)
      {
        return ((control as TextBox).Text != _text);
      }
      if (control is RichTextBox)
      {
        return ((control as RichTextBox).Text != _text);
      }
      if (control is CheckBox)
      {
        return ((control as CheckBox).Checked != _checked);
      }
      if (control is RadioButton)
      {
        return ((control as RadioButton).Checked != _checked);
      }
      if (control is ComboBox)
      {
        return ((control as ComboBox).SelectedIndex != _index);
      }
      if (control is NumericUpDown)
      {
        return ((control as NumericUpDown).Value != _value) ||
          ((control as NumericUpDown).Controls[1].Text != _text);
      }
      if (control is HtmlEditorControl)
      {
        return ((control as HtmlEditorControl).InnerHtml +
                (control as HtmlEditorControl).PlainText != _text);
      }
      if (control is FilterLayoutPanel)
      {
        return ((control as FilterLayoutPanel).ToString() != _text);
      }
      if (control is CoolToolStrip)
      {
        return ((control as CoolToolStrip).ToString() != _text);
      }

      // Types not listed above never report a change.
      return false;
    }
  }
}
