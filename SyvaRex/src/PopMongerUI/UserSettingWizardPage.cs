/*
 * Drives the wizard page where a user enters an inbound mailbox's name, email address, user name
 * and password. Activate resets the boxes and then either shows grey example placeholders, when
 * the wizard holds no object yet, or loads an existing MailboxInfo from the wizard. The Enter and
 * Leave handlers swap placeholders for empty input and back, but only in the first-time mode.
 * NextAction validates the fields in a fixed order, stops at the first failure, then writes them
 * into the wizard's current MailboxInfo before the wizard moves to the server settings page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.Attributes;
using SyvaRex.Components;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.Resources;
using SyvaRex.State;

namespace SyvaRex.PopMongerUI
{
    [IndivisibleWizard]
    public partial class UserSettingWizardPage : BaseUserControl, IWizardItem, IFirstWizardPage
    {
        public UserSettingWizardPage(IServiceProvider provider)
        {
            InitializeComponent();
            _serviceProvider = provider;
            // Taken right after InitializeComponent, before any grey is applied, so it holds the
            // designer's text color that SetNormalFont restores.
            _normalColor = textBoxMailBoxName.ForeColor;
            _greyColor = Color.Gray;
        }


        /// <summary>
        /// Placeholder texts are recognised only by exact string equality in the Enter handlers and
        /// in ValidateData, so editing one of them changes what counts as "still showing the
        /// example".
        /// </summary>
        private const string DEFAULTMAILBOXNAME = "Example:  My Work Email Inbox";
        private const string DEFAULTEMAILADDRESS = "Example:  your-email@example.com";
        private const string DEFAUSERNAME = "Example: your-email or your-email@example.com";
        private const string DEFAULTEPASSWORD = "Example: mypassword";

        private MailboxInfo _mbxInfo;
        private Color _normalColor;
        private Color _greyColor;
        /// <summary>
        /// True only when Activate found no current wizard object; it switches the placeholder
        /// handlers on and makes validation reject the mailbox name and password examples.
        /// </summary>
        private bool _isFirstTimeShow;
        public event EventHandler<ItemEventArgs> ItemSelect;

        public void Activate(WizardPageInfo info)
        {
            _active = true;
            // Clearing first also removes error marks left from an earlier visit to this page.
            CleanControls();
            SetDefaultValues();
            SetDefaultButtonState(info);

            info.TabName = "ribbonInboundTab";
            info.Chunks.Clear();
            info.Name = States.UserSettings;
            info.DisplayName = States.UserSettings;
            info.FocusAfterActivate = false;
            info.OnlineHelp = UrlHelp.InboundMailboxWizardPage;
            InstallMenu.InstallInbound(info, _serviceProvider);

            // Runs after the example texts are set and before any existing mailbox values are
            // loaded into the boxes.
            UpdateControlsChecking();

            // If the current object is neither null nor a MailboxInfo, neither branch runs, so
            // _isFirstTimeShow keeps its previous value and the example texts stay in normal color
            // with masked passwords.
            if (_wizard.CurrentObject == null)
            {
                _isFirstTimeShow = true;
                SetDefaultSettingsForFirstTime();
            }
            else if (_wizard.CurrentObject is MailboxInfo)
            {
                _isFirstTimeShow = false;
                _mbxInfo = _wizard.CurrentObject as MailboxInfo;
                // Overwrites the example texts set just above, but leaves the normal color and the
                // password masking that SetDefaultValues applied.
                UpdateContent(_mbxInfo);
            }
            SkipDetection();
            // Raises ItemSelect with a null mailbox, since no Mailbox object is involved on this
            // page.
            OnItemSelected(null);
        }

        private void SetDefaultButtonState(WizardPageInfo info)
        {
           info.CanBack= true;
           info.CanNext = true;
           info.CanApply = false;

           info.VisibleBack = true;
           info.VisibleNext = true;
           info.VisibleApply = true;
        }


        public bool BackAction()
        {

            // Short-circuit: the confirmation dialog appears only when Change reports edits; with
            // no edits, going back is allowed at once.
            return !Change || UserApprove.UserAproveWizardExit(this);
        }

        public bool NextAction()
        {
            // Clears marks from a previous attempt so that only the first failing field is flagged
            // this time.
            ClearError();
            if (!ValidateData())
                return false;

            if (_wizard.CurrentObject == null)
            {
                // A fresh MailboxInfo is created only on the first pass; when the wizard already
                // holds one, that same object is updated in place.
                _wizard.CurrentObject = new MailboxInfo();
            }


            _wizard.CurrentObject = UpdateMailbox((MailboxInfo)_wizard.CurrentObject);
            _active = true;
            // After this, WizardEntityName returns null until Activate loads a mailbox again.
            _mbxInfo = null;
            return true;
        }


        private MailboxInfo UpdateMailbox(MailboxInfo mbxInfo)
        {
            mbxInfo.Name = textBoxMailBoxName.Text.Trim();
            mbxInfo.MailBoxAddress = tbMailBoxAddress.Text.Trim();

            // A new NetworkCredential replaces the previous credential on every call. The password
            // is stored untrimmed even though ValidateData compares trimmed copies, so "abc " and
            // "abc" pass the match check and "abc " is saved.
            NetworkCredential netWorkCred = new NetworkCredential();
            netWorkCred.UserName = textBoxUserName.Text.Trim();
            netWorkCred.Password = textBoxPassword.Text;

            mbxInfo.Credential = netWorkCred;

            return mbxInfo;
        }


        public void Apply()
        {
        }

        public bool Deactivate()
        {
            return _active;
        }

        public string Next
        {
            // State names that the wizard uses to move on to server settings or back to the
            // inbound list.
            get { return States.ServerSettings; }
        }

        public string Back
        {
            get { return States.Inbound; }
        }

        public bool Change
        {
            get { return ControlsChecker.Changes(_controlsDic); }
        }


        private void CleanControls()
        {
            textBoxMailBoxName.Clear();
            textBoxUserName.Clear();
            textBoxPassword.Clear();
            textBoxReTypePassword.Clear();
            tbMailBoxAddress.Clear();
            ClearError();
        }

        /// <summary>
        /// Puts every box into a known state: normal color, example text and masked passwords;
        /// first-time mode then greys and unmasks them.
        /// </summary>
        private void SetDefaultValues()
        {
            _mbxInfo = null;

            SetNormalFont(textBoxMailBoxName);
            SetNormalFont(tbMailBoxAddress);
            SetNormalFont(textBoxUserName);
            SetNormalFont(textBoxPassword);
            SetNormalFont(textBoxPassword);
            SetNormalFont(textBoxReTypePassword);

            textBoxMailBoxName.Text = DEFAULTMAILBOXNAME;
            tbMailBoxAddress.Text = DEFAULTEMAILADDRESS;
            textBoxUserName.Text = DEFAUSERNAME;
            textBoxPassword.Text = DEFAULTEPASSWORD;
            textBoxReTypePassword.Text = DEFAULTEPASSWORD;

            SetPasswordChar(textBoxPassword);
            SetPasswordChar(textBoxReTypePassword);
        }

        private void SetDefaultSettingsForFirstTime()
        {
            // Grey color and unmasked password boxes make the example texts read as hints, and the
            // example password stays readable.
            SetGrayFont(textBoxMailBoxName);
            SetGrayFont(tbMailBoxAddress);
            SetGrayFont(textBoxUserName);
            SetGrayFont(textBoxPassword);
            SetGrayFont(textBoxReTypePassword);
            DeletePasswordChar(textBoxPassword);
            DeletePasswordChar(textBoxReTypePassword);
        }
        private void UpdateContent(MailboxInfo mbInfo)
        {
            textBoxMailBoxName.Text = mbInfo.Name;
            // Assumes Credential is set on any MailboxInfo handed to this page; it is dereferenced
            // without a check.
            textBoxUserName.Text = mbInfo.Credential.UserName;
            textBoxPassword.Text = mbInfo.Credential.Password;
            textBoxReTypePassword.Text = mbInfo.Credential.Password;
            tbMailBoxAddress.Text = mbInfo.MailBoxAddress;
        }

        private void OnItemSelected(Mailbox mailbox)
        {
            if (ItemSelect != null)
                ItemSelect(this, new ItemEventArgs(mailbox));
        }

        private bool ValidateData()
        {
            // The example mailbox name counts as empty only in first-time mode; when editing an
            // existing mailbox the same text would be accepted.
            if (string.IsNullOrEmpty(textBoxMailBoxName.Text.Trim()) ||
                (_isFirstTimeShow && textBoxMailBoxName.Text == DEFAULTMAILBOXNAME))
            {
                ShowError(textBoxMailBoxName, "Enter mailbox name");
                return false;
            }
            if (string.IsNullOrEmpty(tbMailBoxAddress.Text.Trim()))
            {
                ShowError(tbMailBoxAddress, LocaleManager.GetLocalizedString("EnterEmail"));
                return false;
            }
            // The address is only checked against emptiness and the mail validator; its example
            // text is not compared with DEFAULTEMAILADDRESS here.
            if (!ValidatorsHelper.ValidateMail(tbMailBoxAddress.Text.Trim()))
            {
                ShowError(tbMailBoxAddress, LocaleManager.GetLocalizedString("EnterValidEmail"));
                return false;
            }
            if (string.IsNullOrEmpty(textBoxUserName.Text.Trim()))
            {
                ShowError(textBoxUserName, "Enter user name");
                return false;
            }
            if (textBoxUserName.Text.Trim().Contains(" "))
            {
                ShowError(textBoxUserName, "Enter correct user name");
                return false;
            }
            if (string.IsNullOrEmpty(textBoxPassword.Text.Trim()) ||
                (_isFirstTimeShow && textBoxPassword.Text == DEFAULTEPASSWORD))
            {
                ShowError(textBoxPassword, "Enter password");
                return false;
            }
            if (string.IsNullOrEmpty(textBoxReTypePassword.Text.Trim()))
            {
                ShowError(textBoxReTypePassword, "Retype password");
                return false;
            }
            // Both sides are trimmed before comparing, so a difference only in leading or trailing
            // spaces is not reported.
            if (textBoxPassword.Text.Trim() != textBoxReTypePassword.Text.Trim())
            {
                ShowError(textBoxReTypePassword, "Password and retype password not equal");
                return false;
            }
            return true;
        }

        public string WizardEntityName
        {
            get
            {
                // Null after NextAction or when no existing mailbox was loaded, so callers must
                // handle a missing name.
                if (_mbxInfo == null)
                    return null;

                return _mbxInfo.Name;
            }
        }

        private void textBoxMailBoxName_Leave(object sender, EventArgs e)
        {
            // Placeholders are restored only in first-time mode; when editing, an emptied box
            // stays empty and validation catches it.
            if (!_isFirstTimeShow)
                return;
            // Only a fully empty box gets the example back; text made of spaces stays and is
            // rejected later by ValidateData.
            if (string.IsNullOrEmpty(textBoxMailBoxName.Text))
            {
                textBoxMailBoxName.Text = DEFAULTMAILBOXNAME;
                SetGrayFont(textBoxMailBoxName);
            }
        }

        private void tbMailBoxAddress_Leave(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (string.IsNullOrEmpty(tbMailBoxAddress.Text))
            {
                tbMailBoxAddress.Text = DEFAULTEMAILADDRESS;
                SetGrayFont(tbMailBoxAddress);
            }
        }


        private void textBoxUserName_Leave(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (string.IsNullOrEmpty(textBoxUserName.Text))
            {
                textBoxUserName.Text = DEFAUSERNAME;
                SetGrayFont(textBoxUserName);
            }
        }

        private void textBoxPassword_Leave(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (string.IsNullOrEmpty(textBoxPassword.Text))
            {
                textBoxPassword.Text = DEFAULTEPASSWORD;
                SetGrayFont(textBoxPassword);
                // Unmasking lets the example password show as readable hint text instead of dots.
                DeletePasswordChar(textBoxPassword);
            }
        }

        private void textBoxReTypePassword_Leave(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (string.IsNullOrEmpty(textBoxReTypePassword.Text))
            {
                textBoxReTypePassword.Text = DEFAULTEPASSWORD;
                SetGrayFont(textBoxReTypePassword);
                DeletePasswordChar(textBoxReTypePassword);
            }
        }

        private void textBoxMailBoxName_Enter(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            // Clears the box only when it still holds the exact example text, so anything the user
            // typed survives re-entering the field.
            if (textBoxMailBoxName.Text == DEFAULTMAILBOXNAME)
            {
                SetFocus(textBoxMailBoxName);
            }
        }


        private void tbMailBoxAddress_Enter(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (tbMailBoxAddress.Text == DEFAULTEMAILADDRESS)
            {
                SetFocus(tbMailBoxAddress);
            }
        }

        private void textBoxUserName_Enter(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (textBoxUserName.Text == DEFAUSERNAME)
            {
                SetFocus(textBoxUserName);
            }
        }

        private void textBoxPassword_Enter(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (textBoxPassword.Text == DEFAULTEPASSWORD)
            {
                SetFocus(textBoxPassword);
                // Masking is turned back on before typing starts, so the real password is never
                // shown in clear text.
                SetPasswordChar(textBoxPassword);
            }
        }

        private void textBoxReTypePassword_Enter(object sender, EventArgs e)
        {
            if (!_isFirstTimeShow)
                return;
            if (textBoxReTypePassword.Text == DEFAULTEPASSWORD)
            {
                SetFocus(textBoxReTypePassword);
                SetPasswordChar(textBoxReTypePassword);
            }
        }

        /// <summary>
        /// Empties the box and restores the normal color, so text the user types is not grey.
        /// </summary>
        private void SetFocus(TextBox box)
        {
            box.Clear();
            SetNormalFont(box);
        }

        private void SetNormalFont(TextBox box)
        {
            box.ForeColor = _normalColor;
        }

        private void SetGrayFont(TextBox box)
        {
            box.ForeColor = _greyColor;
        }

        private void SetPasswordChar(TextBox box)
        {
            box.PasswordChar = '●';
        }

        private void DeletePasswordChar(TextBox box)
        {
            // A zero PasswordChar turns masking off in a WinForms TextBox, showing the text as
            // typed.
            box.PasswordChar = '\0';
        }
    }
}
