/*
 * A labelled IMAP folder text box that raises ControlChanged whenever its text changes, so a
 * parent form can track edits; SetDefaultValues puts back the default folder INBOX.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyvaRex.PopMonger.MailControls
{
  public class IMAPControl : UserControl
  {
    private const string DEFAULTFOLDER = "INBOX";

    private IContainer components = null;
    private Label labelFolder;
    public TextBox tbFolder;

    public IMAPControl()
    {
      InitializeComponent();
      SetDefaultValues();
    }

    public void SetDefaultValues()
    {
      tbFolder.Text = DEFAULTFOLDER;
    }

    public EventHandler ControlChanged;

    private void OnControlChanged()
    {
      EventHandler ev = ControlChanged;
      if (ev != null)
      {
        ev(this, new EventArgs());
      }
    }

    private void tbFolder_TextChanged(object sender, EventArgs e)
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
      this.labelFolder = new Label();
      this.tbFolder = new TextBox();
      this.SuspendLayout();
      // 
      // labelFolder
      // 
      this.labelFolder.AutoSize = true;
      this.labelFolder.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.labelFolder.Location = new Point(-3, 3);
      this.labelFolder.Name = "labelFolder";
      this.labelFolder.Size = new Size(65, 13);
      this.labelFolder.TabIndex = 0;
      this.labelFolder.Text = "IMAP folder:";
      // 
      // tbFolder
      // 
      this.tbFolder.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.tbFolder.Location = new Point(108, 0);
      this.tbFolder.Margin = new Padding(0);
      this.tbFolder.MaxLength = 255;
      this.tbFolder.Name = "tbFolder";
      this.tbFolder.Size = new Size(214, 20);
      this.tbFolder.TabIndex = 54;
      this.tbFolder.TextChanged += new EventHandler(this.tbFolder_TextChanged);
      // 
      // IMAPControl
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.tbFolder);
      this.Controls.Add(this.labelFolder);
      this.Margin = new Padding(0);
      this.Name = "IMAPControl";
      this.Size = new Size(397, 20);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
