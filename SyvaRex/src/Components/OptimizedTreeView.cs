/*
 * Turns on optimized double buffering to reduce flicker when the tree repaints.
 */
using System.Windows.Forms;

namespace SyvaRex.Components
{
	public class OptimizedTreeView : System.Windows.Forms.TreeView
	{
		public OptimizedTreeView()
		{
			this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
		}
	}
}
