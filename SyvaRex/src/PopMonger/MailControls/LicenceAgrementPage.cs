/*
 * Shows the licence text on a wizard page and lets the user go on to registration only after
 * choosing the accept option. Each activation resets the page: the reject option is selected, the
 * wizard's error label is hidden, and the licence text is loaded again. The wizard buttons then
 * start with Next disabled. Either radio button changing calls SetVisible, which copies the accept
 * state into the wizard's CanNext.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyvaRex.Components;
using SyvaRex.PopMonger.HelpersTypes;
using SyvaRex.State;
using SyvaRex.Resources;

namespace SyvaRex.PopMonger.MailControls
{
	/// <summary>
	/// Represents control that require licence agreement acception.
	/// </summary>
	public partial class LicenceAgrementPage : UserControl, IWizardItem, IObjectEditor
	{
		#region Variables

		/// <summary>
		/// Assigned through the Wizard property, and Show, SetDefaultSetting and SetVisible all
		/// dereference it, so it must be set before the page is shown, activated or clicked.
		/// </summary>
		private WizardControl _wizard;
		private IServiceProvider _serviceProvider;
		private bool _active;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="provider">Service provider.</param>
		public LicenceAgrementPage(IServiceProvider provider)
		{
			InitializeComponent();
            _serviceProvider = provider;
		}

		#endregion

		#region Non-public methods

		/// <summary>
		/// Sets default values for the page.
		/// </summary>
		private void SetDefaultSetting()
		{
			_wizard.ErrorMessageLabel.Visible = false;
			// If accept was checked before, this unchecks it and both CheckedChanged handlers run,
			// so SetVisible turns Next off and an earlier acceptance does not carry over.
			rbDont.Checked = true;
			// The two localized parts are joined in order and assigned as RTF, so together they
			// must form one RTF document.
			string rtf = LocaleManager.GetLocalizedString(States.LicenceTextPartOne) + LocaleManager.GetLocalizedString(States.LicenceTextPartTwo);
			rbLicence.Rtf = rtf;
		}

		#endregion

		#region IPage members

		/// <summary>
		/// Shows the page propeties.
		/// </summary>
		/// <param name="obj">
		/// Object to show.
		/// <remarks>
		/// Required type is <see cref="LicenceStub"/>
		/// </remarks>
		/// </param>
		public void Show(object obj)
		{
			// Only the argument's type is checked and its contents are not read; the wizard is
			// then switched to this page by its state name.
			if (!(obj is LicenceStub)) throw new ArgumentException("obj hasn't LicenceStub type.");
            _wizard.SetPage(States.License);
		}

		/// <summary>
		/// When page is activated.
		/// </summary>
		/// <param name="info">Wizard page info.</param>
		public void Activate(WizardPageInfo info)
		{
			SetDefaultSetting();
			InstallMenu.InstallAbout(info);

			info.CanBack = true;
			// Next stays off until SetVisible sees accept checked. Apply stays off because Apply
			// does nothing on this page.
			info.CanNext = false;
			info.CanApply = false;

			info.VisibleBack = true;
			info.VisibleNext = true;
			info.VisibleApply = true;

			info.Name = States.License;
			info.DisplayName = States.License;
			info.TabName = "ribbonInboundTab";
			info.Chunks.Clear();
			info.OnlineHelp = UrlHelp.RegistrationPage;
		}

		/// <summary>
		/// Handles the "Apply" button clicking.
		/// </summary>
		public void Apply()
		{

		}

		/// <summary>
		/// Handles the "Next" button clicking.
		/// </summary>
		public bool NextAction()
		{
			// Navigation is never blocked here; whether Next can be used is controlled only
			// through CanNext.
			return true;
		}

		/// <summary>
		/// Handles the "Back" button clicking.
		/// </summary>
		public bool BackAction()
		{
			return true;
		}

		/// <summary>
		/// When page is deactivated.
		/// </summary>
		/// <returns>Always returns true.</returns>
		public bool Deactivate()
		{
			return true;
		}

		/// <summary>
		/// Gets the page name which will be the next.
		/// </summary>
		/// <value>The page name which will be the next.</value>
		public string Next
		{
			// Accepting leads to the registration page, and Back returns to the about page.
			get { return States.Register; }
		}

		/// <summary>
		/// Gets the page name which will be the previous.
		/// </summary>
		/// <value>The page name which will be the previous</value>
		public string Back
		{
			get { return States.About; }
		}

		/// <summary>
		/// Resets or gets the wizard control. Now used for setting wizard.
		/// </summary>
		public WizardControl Wizard
		{
			get { return _wizard; }
			set { _wizard = value; }
		}

		#endregion

		#region IObjectEditor members

		/// <summary>
		/// Gets or sets whether the page is active.
		/// </summary>
		/// <value>true if page is active; otherwise, false.</value>
		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}

		#endregion

		#region Event handlers

        private void rbDont_CheckedChanged(object sender, EventArgs e)
		{
			SetVisible();
		}

        private void rbAccept_CheckedChanged(object sender, EventArgs e)
		{
			SetVisible();
		}

		private void SetVisible()
		{
			// Both radio buttons route here, so CanNext always mirrors rbAccept.Checked whichever
			// button changed.
			_wizard.CanNext = rbAccept.Checked;
		}

		#endregion
		
		#region IWizardItem Members

        public bool Change
        {
            // The page always reports no pending change, and WizardEntityName gives null.
            get { return false; }
        }

		public string WizardEntityName
        {
            get
            {
                return null;
            }
        }

        #endregion
	}
}
