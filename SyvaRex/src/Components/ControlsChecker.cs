/*
 * Finds out whether the user changed anything on a page: DetectAllControls records the editable
 * controls of a page (see ControlState), Changes compares them with what they hold now.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ConsultingServices.HtmlEditor;
using SyvaRex.PopMonger.FilterControl;

namespace SyvaRex.Components
{
    public static class ControlsChecker
    {
        /// <summary>
        /// Records the state of every editable control among controls and their children. A control
        /// that is watched as a whole is not searched inside; the show-password box changes nothing.
        /// </summary>
        public static void DetectAllControls(Control.ControlCollection controls, Dictionary<Control, ControlState> dic)
        {
            foreach (Control control in controls)
            {
                if (control is CheckBoxPassword)
                {
                    continue;
                }
                if (IsWatched(control))
                {
                    dic[control] = new ControlState(control);
                }
                else
                {
                    DetectAllControls(control.Controls, dic);
                }
            }
        }

        /// <summary>
        /// True when any recorded control holds something else than when it was recorded.
        /// </summary>
        public static bool Changes(Dictionary<Control, ControlState> dic)
        {
            foreach (KeyValuePair<Control, ControlState> pair in dic)
            {
                if (pair.Value.Change(pair.Key))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsWatched(Control control)
        {
            return control is TextBox || control is RichTextBox || control is CheckBox || control is RadioButton ||
                   control is ComboBox || control is NumericUpDown || control is HtmlEditorControl ||
                   control is FilterLayoutPanel || control is CoolToolStrip;
        }
    }
}
