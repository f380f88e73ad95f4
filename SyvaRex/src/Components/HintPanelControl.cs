/*
 * Defines a blank user control that InitializeComponent sizes to 536 by 25 pixels and paints in
 * the system Info colour, with a Load handler attached.
 */
using System.ComponentModel;

namespace SyvaRex.Components
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// Holds no child controls of its own, so any content has to be added by the form that places it.
  /// </summary>
  public class HintPanelControl : UserControl
  {
      private System.ComponentModel.IContainer components;

      public HintPanelControl()
    {
      InitializeComponent();
    }

    private void HintPanelControl_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Disposes the resources used by the control.
    /// </summary>
    /// <param name="disposing">A boolean value indicating whether any managed resources should be disposed.</param>
    protected override void Dispose(bool disposing) { if (disposing && components != null) { components.Dispose(); } base.Dispose(disposing); }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // HintPanelControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Info;
      this.Name = "HintPanelControl";
      this.Size = new System.Drawing.Size(536, 25);
      this.Load += new System.EventHandler(this.HintPanelControl_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
