/*
 * Declares the AreaHeaderStyle enum: Large is 0 and Small is 1.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace System.Windows.Forms.Samples
{
    public enum AreaHeaderStyle
    {
        Large,
        Small
    }
}
