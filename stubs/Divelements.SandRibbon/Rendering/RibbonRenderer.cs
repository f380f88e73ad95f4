/*
 * Stand-in for the commercial Divelements.SandRibbon library (not available here): the renderer
 * settings 011 sets. The plain WinForms drawing of the stand-in uses the system colours, so the
 * colour scheme is kept but changes nothing.
 */
namespace Divelements.SandRibbon.Rendering
{
    public enum Office2007ColorScheme
    {
        Silver
    }

    public class RibbonRenderer
    {
        private Office2007ColorScheme _colorScheme = Office2007ColorScheme.Silver;

        public Office2007ColorScheme ColorScheme
        {
            get { return _colorScheme; }
            set { _colorScheme = value; }
        }
    }
}
