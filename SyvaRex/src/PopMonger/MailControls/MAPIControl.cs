/*
 * A labelled server-name text box that raises ControlChanged whenever its text changes, so a
 * parent form can track edits; SetDefaultValues empties the box, which raises the event if the box
 * held text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace SyvaRex.PopMonger.MailControls
{
  public class MAPIControl : UserControl
  {
    private IContainer components = null;
    private Label labelProfile;
    public TextBox tbServer;
    
    public MAPIControl()
    {
      InitializeComponent();
      SetDefaultValues();
    }

    public void SetDefaultValues()
    {
      tbServer.Clear();
    }

    public EventHandler ControlChanged;

    private void OnControlChanged()
    {
      // The handler is copied to a local first, so it cannot become null between the check and the
      // call.
      EventHandler ev = ControlChanged;
      if (ev != null)
      {
        ev(this, new EventArgs());
      }
    }

    private void tbServer_TextChanged(object sender, EventArgs e)
    {
      OnControlChanged();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelProfile = new Label();
      this.tbServer = new TextBox();
      this.SuspendLayout();
      // 
      // labelProfile
      // 
      this.labelProfile.AutoSize = true;
      this.labelProfile.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.labelProfile.Location = new Point(-3, 3);
      this.labelProfile.Name = "labelProfile";
      this.labelProfile.Size = new Size(92, 13);
      this.labelProfile.TabIndex = 0;
      this.labelProfile.Text = "Exchange Server:";
      // 
      // tbServer
      // 
      this.tbServer.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.tbServer.Location = new Point(108, 0);
      this.tbServer.Margin = new Padding(0);
      this.tbServer.Name = "tbServer";
      this.tbServer.Size = new Size(214, 20);
      this.tbServer.TabIndex = 54;
      this.tbServer.TextChanged += new EventHandler(this.tbServer_TextChanged);
      // 
      // MAPIControl
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tbServer);
      this.Controls.Add(this.labelProfile);
      this.Margin = new Padding(0);
      this.Name = "MAPIControl";
      this.Size = new Size(397, 20);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
