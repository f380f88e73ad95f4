using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.PopMonger.Wizards;
using SyvaRex.PopMonger.Wizards.WizardsControls;

namespace SyvaRex.PopMonger
{
    public partial class TaskStepSelectActionExtended
    {
        private IContainer components;
        private CheckBox checkBoxAddSender;
        private CheckBox checkBoxExecuteScript;
        private CheckBox checkBoxSkip;
        private CheckBox checkBoxMarkToDelete;
        private CheckBox checkBoxWelcome;
        private OpenFileDialog openFileDialog;
        private ErrorProviderFixed errorProvider;
        private Label labelHeader;
        private OpenFileDialog openFileDialog1;
        private CheckBox checkBoxUpdateSpreadSheet;
        private WizardExcelControlUpdate wizardExcelControl1;
        private Panel panelReply;
        private AddSenderWizardControl addSenderWizardControl1;
        private ExecuteSciptWizardControl executeSciptWizardControl1;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new Container();
            this.checkBoxAddSender = new CheckBox();
            this.checkBoxExecuteScript = new CheckBox();
            this.checkBoxSkip = new CheckBox();
            this.checkBoxMarkToDelete = new CheckBox();
            this.checkBoxWelcome = new CheckBox();
            this.openFileDialog = new OpenFileDialog();
            this.errorProvider = new ErrorProviderFixed(this.components);
            this.labelHeader = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.wizardExcelControl1 = new WizardExcelControlUpdate();
            this.checkBoxUpdateSpreadSheet = new CheckBox();
            this.panelReply = new Panel();
            this.addSenderWizardControl1 = new AddSenderWizardControl();
            this.executeSciptWizardControl1 = new ExecuteSciptWizardControl();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxAddSender
            // 
            this.checkBoxAddSender.AutoSize = true;
            this.checkBoxAddSender.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxAddSender.Location = new Point(18, 157);
            this.checkBoxAddSender.Name = "checkBoxAddSender";
            this.checkBoxAddSender.Size = new Size(147, 17);
            this.checkBoxAddSender.TabIndex = 11;
            this.checkBoxAddSender.Text = "Add sender address to list";
            this.checkBoxAddSender.UseVisualStyleBackColor = true;
            this.checkBoxAddSender.CheckedChanged += new System.EventHandler(this.checkBoxAddSender_CheckedChanged);
            // 
            // checkBoxExecuteScript
            // 
            this.checkBoxExecuteScript.AutoSize = true;
            this.checkBoxExecuteScript.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxExecuteScript.Location = new Point(18, 77);
            this.checkBoxExecuteScript.Name = "checkBoxExecuteScript";
            this.checkBoxExecuteScript.Size = new Size(93, 17);
            this.checkBoxExecuteScript.TabIndex = 10;
            this.checkBoxExecuteScript.Text = "Execute script";
            this.checkBoxExecuteScript.UseVisualStyleBackColor = true;
            this.checkBoxExecuteScript.CheckedChanged += new System.EventHandler(this.checkBoxExecuteScript_CheckedChanged);
            // 
            // checkBoxSkip
            // 
            this.checkBoxSkip.AutoSize = true;
            this.checkBoxSkip.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxSkip.Location = new Point(18, 54);
            this.checkBoxSkip.Name = "checkBoxSkip";
            this.checkBoxSkip.Size = new Size(118, 17);
            this.checkBoxSkip.TabIndex = 9;
            this.checkBoxSkip.Text = "Skip remaining task";
            this.checkBoxSkip.UseVisualStyleBackColor = true;
            this.checkBoxSkip.CheckedChanged += new System.EventHandler(this.checkBoxSkip_CheckedChanged);
            // 
            // checkBoxMarkToDelete
            // 
            this.checkBoxMarkToDelete.AutoSize = true;
            this.checkBoxMarkToDelete.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxMarkToDelete.Location = new Point(18, 31);
            this.checkBoxMarkToDelete.Name = "checkBoxMarkToDelete";
            this.checkBoxMarkToDelete.Size = new Size(165, 17);
            this.checkBoxMarkToDelete.TabIndex = 8;
            this.checkBoxMarkToDelete.Text = "Delete Message from Mailbox";
            this.checkBoxMarkToDelete.UseVisualStyleBackColor = true;
            this.checkBoxMarkToDelete.CheckedChanged += new System.EventHandler(this.checkBoxMarkToDelete_CheckedChanged);
            // 
            // checkBoxWelcome
            // 
            this.checkBoxWelcome.AutoSize = true;
            this.checkBoxWelcome.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.checkBoxWelcome.Location = new Point(18, 549);
            this.checkBoxWelcome.Name = "checkBoxWelcome";
            this.checkBoxWelcome.Size = new Size(302, 17);
            this.checkBoxWelcome.TabIndex = 25;
            this.checkBoxWelcome.Text = "To welcome them to your list, reply with following message.";
            this.checkBoxWelcome.UseVisualStyleBackColor = true;
            this.checkBoxWelcome.CheckedChanged += new System.EventHandler(this.checkBoxWelcome_CheckedChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.labelHeader.Location = new Point(15, 0);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new Size(286, 16);
            this.labelHeader.TabIndex = 26;
            this.labelHeader.Text = "Subscribe Request Confirmation - Actions";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "txt";
            this.openFileDialog1.Filter = "Txt files (*.txt)|*.txt|All files (*.*)|*.*";
            this.openFileDialog1.Title = "Open file to append";
            // 
            // wizardExcelControl1
            // 
            this.wizardExcelControl1.Location = new Point(0, 222);
            this.wizardExcelControl1.Margin = new Padding(0);
            this.wizardExcelControl1.Name = "wizardExcelControl1";
            this.wizardExcelControl1.Size = new Size(476, 324);
            this.wizardExcelControl1.TabIndex = 27;
            // 
            // checkBoxUpdateSpreadSheet
            // 
            this.checkBoxUpdateSpreadSheet.AutoSize = true;
            this.checkBoxUpdateSpreadSheet.Location = new Point(18, 206);
            this.checkBoxUpdateSpreadSheet.Name = "checkBoxUpdateSpreadSheet";
            this.checkBoxUpdateSpreadSheet.Size = new Size(150, 17);
            this.checkBoxUpdateSpreadSheet.TabIndex = 28;
            this.checkBoxUpdateSpreadSheet.Text = "Update excel spreadsheet";
            this.checkBoxUpdateSpreadSheet.UseVisualStyleBackColor = true;
            this.checkBoxUpdateSpreadSheet.CheckedChanged += new System.EventHandler(this.cbUpdateSpreadSheet_CheckedChanged);
            // 
            // panelReply
            // 
            this.panelReply.Location = new Point(18, 572);
            this.panelReply.Name = "panelReply";
            this.panelReply.Size = new Size(550, 144);
            this.panelReply.TabIndex = 29;
            // 
            // addSenderWizardControl1
            // 
            this.addSenderWizardControl1.Location = new Point(9, 178);
            this.addSenderWizardControl1.Name = "addSenderWizardControl1";
            this.addSenderWizardControl1.Size = new Size(498, 29);
            this.addSenderWizardControl1.TabIndex = 30;
            // 
            // executeSciptWizardControl1
            // 
            this.executeSciptWizardControl1.Location = new Point(9, 95);
            this.executeSciptWizardControl1.Name = "executeSciptWizardControl1";
            this.executeSciptWizardControl1.Size = new Size(495, 56);
            this.executeSciptWizardControl1.TabIndex = 31;
            // 
            // TaskStepSelectActionExtended
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.executeSciptWizardControl1);
            this.Controls.Add(this.addSenderWizardControl1);
            this.Controls.Add(this.panelReply);
            this.Controls.Add(this.checkBoxUpdateSpreadSheet);
            this.Controls.Add(this.wizardExcelControl1);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.checkBoxWelcome);
            this.Controls.Add(this.checkBoxAddSender);
            this.Controls.Add(this.checkBoxExecuteScript);
            this.Controls.Add(this.checkBoxSkip);
            this.Controls.Add(this.checkBoxMarkToDelete);
            this.Name = "TaskStepSelectActionExtended";
            this.Size = new Size(580, 727);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
