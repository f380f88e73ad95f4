/*
 * Lays out a vertical list of CombineFilterControl rows with exactly one AddControl kept as the
 * last child. UpdateContent builds the rows from a BlockComposite and SetDefaultValues resets to
 * one empty row; GetCompositeContant reads the rows back in the same order. The AddControl's
 * events append or drop the last row, and each time the old AddControl is removed and a new one is
 * appended so it stays last. In embedded mode the panel sizes itself from its children's heights
 * and widths and tells the optional ResizeHandler. Row changes and structural changes are both
 * reported through ControlChangeState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rensalio.PopMonger.Filters;
using SyvaRex.PopMonger.FilterControl.HelperTypes;

namespace SyvaRex.PopMonger.FilterControl
    {
    public partial class FilterLayoutPanel : FlowLayoutPanel
        {
        /// <summary>
        /// Nesting depth at which new rows get group operations disabled. HiLevelWasReached
        /// compares with &gt;=, so level 5 and any deeper level are affected.
        /// </summary>
        private const int _nestingLevels = 5;
        private AddControl _addControl;
        /// <summary>
        /// When true, every add or remove adjusts Size by hand and notifies _resizeHandler. When
        /// false, only the Controls collection changes.
        /// </summary>
        private bool _embedded;
        private ResizeHandler _resizeHandler;
        private NestingLevelHandler _levelHandler;
        /// <summary>
        /// EnableDelete is checked before the AddControl is appended, so there Controls holds only
        /// rows, and a single row leaves Delete disabled. DeleteCriteria checks while the
        /// AddControl is still present, hence MINCONTROLCOUNT + 1.
        /// </summary>
        private const int MINCONTROLCOUNT = 1;

        public event EventHandler ControlChangeState;

        public NestingLevelHandler LevelHandler
            {
            get { return _levelHandler; }
            set { _levelHandler = value; }
            }

        #region Properties

        public bool Embedded
            {
            get { return _embedded; }
            set { _embedded = value; }
            }

        #endregion Properties
        #region Constructors

        public FilterLayoutPanel()
            : this(false)
            {
            }

        public FilterLayoutPanel(bool embedded)
            : this(embedded, null, null)
            {
            }

        /// <summary>
        /// Init creates the first AddControl here; it is only added to Controls by SetDefaultValues
        /// or UpdateContent.
        /// </summary>
        public FilterLayoutPanel(bool embedded, ResizeHandler resizeHandler, NestingLevelHandler levelHandler)
            {
            Init();
            _embedded = embedded;
            _resizeHandler = resizeHandler;
            _levelHandler = levelHandler;
            }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// The existing _addControl is reused, so its Add and Delete handlers stay wired. In
        /// embedded mode, zeroing Height first lets ResizeAfterAdd build the height up from 0, for
        /// example 0 + row 30 + AddControl 25 = 55.
        /// </summary>
        public void SetDefaultValues()
            {
            CombineFilterControl filterControl = CreateFirstCombineFilterControl();
            Controls.Clear();
            if (Embedded)
                Height = 0;
            AddControlToEnd(filterControl);
            if (Embedded)
                ResizeAfterAdd(filterControl);
            _addControl.EnableDelete = EnableDelete();
            AddControlToEnd(_addControl);
            if (Embedded)
                ResizeAfterAdd(_addControl);
            }

        /// <summary>
        /// Reads composite[0] with no count check, so the composite is expected to hold at least
        /// one element. Element 0 fills the first row and each later element gets a common row. For
        /// example, 3 elements give 3 rows plus the AddControl, with Delete enabled because 3 &gt;
        /// 1.
        /// </summary>
        public void UpdateContent(BlockComposite composite)
            {
            Controls.Clear();
            if (Embedded)
                Height = 0;
            CombineFilterControl filterControl = CreateFirstCombineFilterControl();

            AddControlToEnd(filterControl);
            if (Embedded)
                ResizeAfterAdd(filterControl);
            filterControl.SetSearchBlock(composite[0]);
            for (int i = 1; i < composite.Count; ++i)
                UpdateContentFor(composite[i]);
            _addControl.EnableDelete = EnableDelete();
            AddControlToEnd(_addControl);
            if (Embedded)
                ResizeAfterAdd(_addControl);
            }

        /// <summary>
        /// The as-cast skips the AddControl. Elements are added in Controls order, so the result
        /// matches the order UpdateContent used to build the rows.
        /// </summary>
        public BlockComposite GetCompositeContant()
            {
            BlockComposite composite = new BlockComposite();
            foreach (Control x in Controls)
                {
                CombineFilterControl control = x as CombineFilterControl;
                if (control != null)
                    {
                    BlockCompositeElem elem = control.GetSearchBlock();
                    composite.Add(elem);
                    }
                }
            return composite;
            }

        /// <summary>
        /// Row texts are appended one after another with no separator after the "FilterPanel: "
        /// prefix.
        /// </summary>
        public override string ToString()
            {
            StringBuilder sb = new StringBuilder("FilterPanel: ");
            foreach (Control x in Controls)
                {
                CombineFilterControl control = x as CombineFilterControl;
                if (control != null)
                    sb.Append(control.ToString());
                }
            return sb.ToString();
            }

        /// <summary>
        /// Height is the sum of all child heights, including the AddControl; for example, rows of
        /// 30 and 40 plus an AddControl of 25 give 95. Passing null to MaxWidthWithoutControl
        /// excludes no child, so the width is the widest child.
        /// </summary>
        public void AutoResize()
            {
            int height = 0;
            foreach (Control x in Controls)
                height += x.Height;
            int width = MaxWidthWithoutControl(null);
            Size = new Size(width, height);
            if (_resizeHandler != null)
                _resizeHandler.HandleResize();
            }
        #endregion Public Methods

        #region Private Methods

        private void Init()
            {
            InitializeComponent();
            _addControl = CreateAddControl();
            }

        private bool EnableDelete()
            {
            if (Controls.Count <= MINCONTROLCOUNT)
                {
                return false;
                }
            return true;
            }

        /// <summary>
        /// Each new AddControl is wired to this panel's AddCriteria and DeleteCriteria handlers.
        /// </summary>
        private AddControl CreateAddControl()
            {
            AddControl addControl = new AddControl();
            addControl.AddCriteria += new System.EventHandler(AddCriteria);
            addControl.DeleteCriteria += new System.EventHandler(DeleteCriteria);
            return addControl;
            }

        /// <summary>
        /// Runs inside the AddControl's click. The AddControl is removed first so the new row lands
        /// before its replacement. DisposeLater defers the old AddControl's Dispose while a handle
        /// exists, so it is not disposed while its own event is still running.
        /// </summary>
        private void AddCriteria(object obj, EventArgs e)
            {
            RemoveControl(_addControl);
            DisposeLater(_addControl);
            CombineFilterControl filterControl = CreateCommonCombineFilterControl();
            AddControlToEnd(filterControl);
            if (Embedded)
                ResizeAfterAdd(filterControl);
            _addControl = CreateAddControl();
            _addControl.EnableDelete = EnableDelete();
            AddControlToEnd(_addControl);
            OnControlStateChange();
            }

        /// <summary>
        /// Unlike the first row, these rows subscribe to DeleteControl, so they can ask the panel
        /// to remove a control.
        /// </summary>
        private CombineFilterControl CreateCommonCombineFilterControl()
            {
            CombineFilterControl filterControl = new CombineFilterControl();
            filterControl.DeleteControl += new EventHandler<NextFilterControlEventArgs>(DeleteControl);
            filterControl.ControlChangeState += new EventHandler(PanelContentChangeState);
            filterControl.ContentResized += new EventHandler(ContentResized);
            if (HiLevelWasReached())
                filterControl.GroupOperationEnabled = false;
            return filterControl;
            }

        void ContentResized(object sender, EventArgs e)
            {
            if (Embedded)
                AutoResize();
            }

        /// <summary>
        /// Returns when only the first row and the AddControl remain, so the first row is never
        /// removed here. Removing the AddControl first makes the last child the last row. Trace
        /// with rows 30 and 40 plus an AddControl of 25, height 95: removing the AddControl leaves
        /// 95, and ResizeAfterRemove on the 40 row gives 55.
        /// </summary>
        private void DeleteCriteria(object obj, EventArgs e)
            {
            if (Controls.Count <= MINCONTROLCOUNT + 1)
                return;
            RemoveControl(_addControl);
            DisposeLater(_addControl);
            if (Embedded)
                ResizeAfterRemove(Controls[Controls.Count - 1]);
            Control removed = Controls[Controls.Count - 1];
            Controls.RemoveAt(Controls.Count - 1);
            removed.Dispose();
            _addControl = CreateAddControl();
            _addControl.EnableDelete = EnableDelete();
            AddControlToEnd(_addControl);
            OnControlStateChange();
            }

        /// <summary>
        /// The first row is built with the true argument and without a DeleteControl handler.
        /// </summary>
        private CombineFilterControl CreateFirstCombineFilterControl()
            {
            CombineFilterControl filterControl = new CombineFilterControl(true);
            filterControl.ControlChangeState += new EventHandler(PanelContentChangeState);
            filterControl.ContentResized += new EventHandler(ContentResized);
            if (HiLevelWasReached())
                filterControl.GroupOperationEnabled = false;
            return filterControl;
            }

        private void AddControlToEnd(Control control)
            {
            Controls.Add(control);
            }

        private void RemoveControl(Control control)
            {
            Controls.Remove(control);
            }

        /// <summary>
        /// With a handle, Dispose is queued through BeginInvoke to run after the current message;
        /// without one, it runs at once.
        /// </summary>
        private void DisposeLater(Control control)
            {
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(control.Dispose));
            else
                control.Dispose();
            }

        /// <summary>
        /// The event names the control to remove in NetxFilterControl; null means there is nothing
        /// to do. Resizing runs first, while the control is still a child.
        /// </summary>
        private void DeleteControl(object sender, NextFilterControlEventArgs e)
            {
            if (e.NetxFilterControl == null)
                return;
            if (Embedded)
                ResizeAfterRemove(e.NetxFilterControl);
            RemoveControl(e.NetxFilterControl);
            DisposeLater(e.NetxFilterControl);
            OnControlStateChange();
            }

        private void OnControlStateChange()
            {
            if (ControlChangeState != null)
                ControlChangeState(this, new EventArgs());
            }

        private void PanelContentChangeState(object sender, EventArgs e)
            {
            OnControlStateChange();
            }

        /// <summary>
        /// Height grows by the control's height and width grows only if the control is wider. For
        /// example, a 200x55 panel plus a 250x40 row becomes 250x95.
        /// </summary>
        private void ResizeAfterAdd(Control control)
            {
            int width = Width;
            int height = Height + control.Height;
            if (control.Width > Width)
                width = control.Width;
            Size = new Size(width, height);
            if (_resizeHandler != null)
                _resizeHandler.HandleResize();
            }

        /// <summary>
        /// Width becomes the widest child other than control, and height shrinks by control's
        /// height.
        /// </summary>
        private void ResizeAfterRemove(Control control)
            {
            int width = MaxWidthWithoutControl(control);
            int height = Height - control.Height;
            Size = new Size(width, height);
            if (_resizeHandler != null)
                _resizeHandler.HandleResize();
            }

        private void UpdateContentFor(BlockCompositeElem elem)
            {
            CombineFilterControl filterControl = CreateCommonCombineFilterControl();
            AddControlToEnd(filterControl);
            if (Embedded)
                ResizeAfterAdd(filterControl);
            filterControl.SetSearchBlock(elem);
            }

        /// <summary>
        /// Returns 0 when there are no other children. Passing null excludes nothing, because no
        /// child equals null.
        /// </summary>
        private int MaxWidthWithoutControl(Control control)
            {
            int maxWidth = 0;
            foreach (Control x in Controls)
                if (!x.Equals(control))
                    if (x.Width > maxWidth)
                        maxWidth = x.Width;
            return maxWidth;
            }

        /// <summary>
        /// Returns false when no LevelHandler is set.
        /// </summary>
        private bool HiLevelWasReached()
            {
            if (LevelHandler != null)
                {
                int nestingLevel = LevelHandler.NestingLevel();
                if (nestingLevel >= _nestingLevels)
                    return true;
                }
            return false;
            }

        #endregion Private Methods
        }
    }
