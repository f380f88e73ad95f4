/*
 * Wraps one filter panel and, when HandleResize is called, makes it resize itself only if it is
 * embedded; a null or non-embedded panel is left untouched.
 */
namespace SyvaRex.PopMonger.FilterControl.HelperTypes
{
    /// <summary>
    /// Helps to resize.
    /// </summary>
    public class ResizeHandler
    {
        /// <summary>
        /// Kept from construction and may be null, which HandleResize tolerates.
        /// </summary>
        private FilterLayoutPanel _successor;
        /// <summary>
        /// Creates <see cref="ResizeHandler"/> given the any descendant of <see cref="FilterLayoutPanel"/>.
        /// </summary>
        /// <param name="successor">Any descendant of <see cref="FilterLayoutPanel"/>.</param>
        public ResizeHandler(FilterLayoutPanel successor)
        {
            _successor = successor;
        }

        /// <summary>
        /// Handles resize.
        /// </summary>
        public void HandleResize()
        {
            if (_successor != null && _successor.Embedded)
            {
                _successor.AutoResize();
            }
        }
    }
}
