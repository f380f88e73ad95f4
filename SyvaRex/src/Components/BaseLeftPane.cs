using System;
using System.Windows.Forms;

namespace SyvaRex.Components
{
    /// <summary>
    /// Provides a base class for left pane UI for user interface
    /// </summary>
	public class BaseLeftPane : UserControl
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Provides a reference of a <see cref="IServiceProvider"/> for linking to the left pane control
		/// </summary>
		protected System.IServiceProvider _serviceProvider;

	    /// <summary>
        /// Provides a reference of a <see cref="SyvaRex.State.IUIStateService"/> that provides the state functionality to the left pane
        /// </summary>
	    protected SyvaRex.State.IUIStateService _stateService;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing &&  null != components )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
		#endregion

        /// <summary>
        /// Initializes a new instance of the BaseLeftPane
        /// </summary>
	    public BaseLeftPane()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
	}
}
