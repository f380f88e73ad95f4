using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyvaRex.Components.HelperTypes;
using SyvaRex.PopMonger.Actions;

namespace SyvaRex.Components
{
    public class BaseUserControl : UserControl
    {
        #region ctor

        public BaseUserControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Variables

        protected Dictionary<Control, ControlState> _controlsDic = new Dictionary<Control, ControlState>();

        /// <summary>
        /// error provider (created for fix of error provider)
        /// </summary>
        private ErrorProviderFixed errorProvider;

        /// <summary>
        /// whethe use active page now
        /// </summary>
        protected bool _active;

        /// <summary>
        /// wizard control
        /// </summary>
        protected WizardControl _wizard;

        /// <summary>
        /// <para> error message to be inserted in menu item element, if validation fails</para> 
        /// <para>default text = "" (empty text)</para>
        /// <para> customized in child classes</para>
        /// </summary>
        protected string _menuItemElement = "";

        /// <summary>
        /// whether use edit or add page now
        /// </summary>
        protected bool _edit;

        /// <summary>
        /// whether detect changes or not
        /// </summary>
        private bool _changesDetectingEnabled = true;

        /// <summary>
        /// wether use wizard call now
        /// </summary>
        protected bool _wizardCall;

        /// <summary>
        /// System.IServiceProvider instance
        /// </summary>
        protected IServiceProvider _serviceProvider;

        #endregion

        #region Properties

        /// <summary>
        /// whether page is active or not
        /// </summary>
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        /// <summary>
        /// gets or sets wizard
        /// </summary>
        public WizardControl Wizard
        {
            get { return _wizard; }
            set { _wizard = value; }
        }

        /// <summary>
        /// gets wizard calll status
        /// </summary>
        public bool WizardCall
        {
            get { return _wizardCall; }
        }

        /// <summary>
        /// skips detecting
        /// </summary>
        protected void SkipDetection()
        {
            SetDetectionState(false);
        }

        /// <summary>
        /// unskips detection
        /// </summary>
        protected void UnSkipDetecion()
        {
            SetDetectionState(true);
        }

        /// <summary>
        /// sets detecting state
        /// </summary>
        /// <param name="state">state to be set</param>
        private void SetDetectionState(bool state)
        {
            Wizard.CanApply = state;
            Wizard.ChangesMessageLabel.Visible = state;
        }

        /// <summary>
        /// <para> updates detecting when assign a new value for controls</para>
        /// <para> binds controls with new values, assigned in GetData() method</para>
        /// </summary>
        protected void UpdateControlsChecking()
        {
            _controlsDic.Clear();
            ControlsChecker.DetectAllControls(Controls, _controlsDic);
        }

        /// <summary>
        /// sets error provider within error message and label (error) visible
        /// </summary>
        protected void ShowError(Control control, string message)
        {
            errorProvider.SetError(control, message);
            ShowLabelError();
        }

        /// <summary>
        /// clears error provider, hides label error 
        /// </summary>
        protected void ClearError()
        {
            errorProvider.Clear();
            HideLabelError();
        }

        /// <summary>
        /// shows label error (was that an error was occured on validation)
        /// </summary>
        protected void ShowLabelError()
        {
            Wizard.ErrorMessageLabel.Visible = true;
        }

        /// <summary>
        /// hides label error
        /// </summary>
        protected void HideLabelError()
        {
            Wizard.ErrorMessageLabel.Visible = false;
        }

        /// <summary>
        /// applies any changes on parent form buttons (back, apply, next)
        /// </summary>
        protected void ApplyButtonState()
        {
            if (_changesDetectingEnabled)
            {
                bool change = ControlsChecker.Changes(_controlsDic);
                if (_wizardCall)
                {
                    SetStateForWizardCall(change);
                    return;
                }
                if (_edit)
                {
                    Wizard.CanApply = change;
                }
                else
                {
                    Wizard.CanApply = true;
                }
                Wizard.ChangesMessageLabel.Visible = change;
                if (!change)
                {
                    ClearError();
                }
            }
        }

        /// <summary>
        /// sets state for wizard call
        /// </summary>
        /// <param name="change"></param>
        private void SetStateForWizardCall(bool change)
        {
            Wizard.CanNext = change;
            Wizard.ChangesMessageLabel.Visible = change;
            if (!change)
            {
                ClearError();
            }
        }


        /// <summary>
        /// gets or sets enable status of changes detecting 
        /// </summary>
        protected bool EnableChangesDetecting
        {
            get { return _changesDetectingEnabled; }
            set { _changesDetectingEnabled = value; }
        }

        /// <summary>
        /// sets buttons state to false if wizard call is true (back, apply, next)
        /// </summary>
        protected void SetButtonsStateForWizardCall()
        {
            Wizard.CanBack = false;
            Wizard.CanApply = false;
            Wizard.CanNext = false;
        }

        #endregion

        protected void RedirectError(object sender, ErrorSendEventArgs e)
        {
            ShowError(e.Control, e.Message);
        }

        protected void RedirectClearErrors(object sender, EventArgs e)
        {
            ClearError();
        }

        #region Autocreated component settings

        private System.ComponentModel.IContainer components;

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
            components = new System.ComponentModel.Container();
            errorProvider = new ErrorProviderFixed(components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // BaseUserControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "BaseUserControl";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
