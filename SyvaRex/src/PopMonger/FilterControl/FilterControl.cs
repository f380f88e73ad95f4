/*
 * A tool-strip user control that edits one search condition: the message area to look in (subject,
 * from, to, reply-to, body or a named custom header), how to match, and the search text.
 * GetSearchBlock turns the shown dropdown captions back into a SearchBlock through
 * Pop3MongerHelper, and SetSearchBlock fills the controls from one. Menu clicks change a caption,
 * show or hide the custom-header box, resize the search box so the strip keeps its fixed width,
 * and then raise ControlChangeState. Typing in either text box raises that event too.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Filters;
using SyvaRex.PopMonger.HelpersTypes;
using System.Collections.Generic;

namespace SyvaRex.PopMonger.FilterControl
{
    public class FilterControl : UserControl
    {
        /// <summary>
        /// Target width in pixels for the whole strip; it is the control's minimum width and the
        /// total that ReSize fits the items to.
        /// </summary>
        private const int SIZE = 450;

        private System.ComponentModel.IContainer components;
        private CoolToolStrip toolStripSearch;
        private System.Windows.Forms.ToolStripDropDownButton tlSearchArea;
        private System.Windows.Forms.ToolStripMenuItem fromToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replyToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem bodyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem customHeaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem matchesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem startWithToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem containsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem notContainsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox tlCustomHeader;
        private System.Windows.Forms.ToolStripTextBox tlSearch;
        private System.Windows.Forms.ToolStripDropDownButton tlSearchType;
        private System.Windows.Forms.ToolStripMenuItem matchesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startWithToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem containsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem notContainsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem subjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem wildCardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wildCardNoneOfToolStripMenuItem;

        public FilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears both text boxes but keeps the chosen area and match type; the visibility call
        /// then re-syncs _hasCustomHeader and the search box width with the area caption now shown.
        /// </summary>
        public void SetDefault()
        {
            tlCustomHeader.Clear();
            tlSearch.Clear();
            SetCustomHeaderVisibility();
        }

        /// <summary>
        /// Area and type are not stored as values; they are parsed back from the trimmed dropdown
        /// captions, so any caption set in the click handlers decides what this returns.
        /// </summary>
        public SearchBlock GetSearchBlock()
        {
            var block = new SearchBlock
                            {
                                SearchArea =
                                    Pop3MongerHelper.DetectSearchArea(tlSearchArea.Text.Trim()),
                                SearchType =
                                    Pop3MongerHelper.DetectSearchType(tlSearchType.Text.Trim()),
                                CustomHeader = tlCustomHeader.Text.Trim()
                            };
            // Emptied first so the list holds only what is added below, whatever the SearchBlock
            // constructor put there.
            block.SearchStrings.Clear();
            // For exact and both wildcard types the text is treated as a list and split by
            // FilterStringCombiner; every other type keeps the whole trimmed text as a single
            // string.
            if (block.SearchType == Rensalio.PopMonger.SearchType.Matches ||
                block.SearchType == Rensalio.PopMonger.SearchType.WildcardsMatchesOneOf || block.SearchType == Rensalio.PopMonger.SearchType.WildcardsMatchesNoneOneOf)
                block.SearchStrings.AddRange(FilterStringCombiner.Split(tlSearch.Text.Trim()));

            else
                block.SearchStrings.Add(tlSearch.Text.Trim());

            return block;
        }

        /// <summary>
        /// Reverse of GetSearchBlock. The area caption is set before SetCustomHeaderVisibility so
        /// the header box is shown for custom-header blocks before its text is filled in.
        /// </summary>
        public void SetSearchBlock(SearchBlock block)
        {
            tlSearchType.Text = Pop3MongerHelper.DetectSearchType(block.SearchType);
            tlSearchArea.Text = Pop3MongerHelper.DetectSearchArea(block.SearchArea);
            SetCustomHeaderVisibility();
            // Filled even when the box stays hidden; GetSearchBlock reads it either way, and
            // setting it can raise ControlChangeState through the TextChanged handler.
            tlCustomHeader.Text = block.CustomHeader;
            var searchText = new StringBuilder();
            // List types are rejoined with FilterStringCombiner.Restore; other types concatenate
            // their strings with no separator, so strings "ab" and "cd" show as "abcd", while the
            // single string GetSearchBlock produces comes back unchanged.
            if (block.SearchType == Rensalio.PopMonger.SearchType.WildcardsMatchesOneOf || block.SearchType == Rensalio.PopMonger.SearchType.WildcardsMatchesNoneOneOf ||
                block.SearchType == Rensalio.PopMonger.SearchType.Matches)
                tlSearch.Text = FilterStringCombiner.Restore(block.SearchStrings.ToArray());
            else
            {
                for (int i = 0; i < block.SearchStrings.Count; i++)
                    searchText.Append(block.SearchStrings[i]);
                tlSearch.Text = searchText.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterControl));
            this.matchesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.startWithToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.containsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.notContainsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSearch = new CoolToolStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tlSearchArea = new System.Windows.Forms.ToolStripDropDownButton();
            this.subjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.replyToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bodyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customHeaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlCustomHeader = new System.Windows.Forms.ToolStripTextBox();
            this.tlSearchType = new System.Windows.Forms.ToolStripDropDownButton();
            this.matchesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startWithToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.containsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.notContainsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wildCardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wildCardNoneOfToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tlSearch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // matchesToolStripMenuItem1
            // 
            this.matchesToolStripMenuItem1.Name = "matchesToolStripMenuItem1";
            this.matchesToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.matchesToolStripMenuItem1.Text = "Matches";
            // 
            // startWithToolStripMenuItem1
            // 
            this.startWithToolStripMenuItem1.Name = "startWithToolStripMenuItem1";
            this.startWithToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.startWithToolStripMenuItem1.Text = "Starts with";
            // 
            // containsToolStripMenuItem1
            // 
            this.containsToolStripMenuItem1.Name = "containsToolStripMenuItem1";
            this.containsToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.containsToolStripMenuItem1.Text = "Contains";
            // 
            // notContainsToolStripMenuItem1
            // 
            this.notContainsToolStripMenuItem1.Name = "notContainsToolStripMenuItem1";
            this.notContainsToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.notContainsToolStripMenuItem1.Text = "Not contains";
            // 
            // toolStripSearch
            // 
            this.toolStripSearch.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripSearch.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator2,
            this.tlSearchArea,
            this.tlCustomHeader,
            this.tlSearchType,
            this.tlSearch,
            this.toolStripSeparator3});
            this.toolStripSearch.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripSearch.Location = new System.Drawing.Point(0, 0);
            this.toolStripSearch.Name = "toolStripSearch";
            this.toolStripSearch.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSearch.Size = new System.Drawing.Size(332, 23);
            this.toolStripSearch.Stretch = true;
            this.toolStripSearch.TabIndex = 0;
            this.toolStripSearch.TabStop = true;
            this.toolStripSearch.Text = "tsSearchType";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // tlSearchArea
            // 
            this.tlSearchArea.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlSearchArea.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.subjectToolStripMenuItem,
            this.fromToolStripMenuItem,
            this.toToolStripMenuItem,
            this.replyToToolStripMenuItem,
            this.toolStripSeparator1,
            this.bodyToolStripMenuItem,
            this.customHeaderToolStripMenuItem});
            this.tlSearchArea.Image = ((System.Drawing.Image)(resources.GetObject("tlSearchArea.Image")));
            this.tlSearchArea.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlSearchArea.Name = "tlSearchArea";
            this.tlSearchArea.Size = new System.Drawing.Size(56, 17);
            this.tlSearchArea.Text = "Subject";
            // 
            // subjectToolStripMenuItem
            // 
            this.subjectToolStripMenuItem.Name = "subjectToolStripMenuItem";
            this.subjectToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.subjectToolStripMenuItem.Text = "Subject";
            this.subjectToolStripMenuItem.Click += new System.EventHandler(this.subjectToolStripMenuItem_Click);
            // 
            // fromToolStripMenuItem
            // 
            this.fromToolStripMenuItem.Name = "fromToolStripMenuItem";
            this.fromToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.fromToolStripMenuItem.Text = "From";
            this.fromToolStripMenuItem.Click += new System.EventHandler(this.fromToolStripMenuItem_Click);
            // 
            // toToolStripMenuItem
            // 
            this.toToolStripMenuItem.Name = "toToolStripMenuItem";
            this.toToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.toToolStripMenuItem.Text = "To";
            this.toToolStripMenuItem.Click += new System.EventHandler(this.toToolStripMenuItem_Click);
            // 
            // replyToToolStripMenuItem
            // 
            this.replyToToolStripMenuItem.Name = "replyToToolStripMenuItem";
            this.replyToToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.replyToToolStripMenuItem.Text = "Reply-To";
            this.replyToToolStripMenuItem.Click += new System.EventHandler(this.replyToToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(155, 6);
            // 
            // bodyToolStripMenuItem
            // 
            this.bodyToolStripMenuItem.Name = "bodyToolStripMenuItem";
            this.bodyToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.bodyToolStripMenuItem.Text = "Body";
            this.bodyToolStripMenuItem.Click += new System.EventHandler(this.bodyToolStripMenuItem_Click);
            // 
            // customHeaderToolStripMenuItem
            // 
            this.customHeaderToolStripMenuItem.Name = "customHeaderToolStripMenuItem";
            this.customHeaderToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.customHeaderToolStripMenuItem.Text = "Custom header";
            this.customHeaderToolStripMenuItem.Click += new System.EventHandler(this.customHeaderToolStripMenuItem_Click);
            // 
            // tlCustomHeader
            // 
            this.tlCustomHeader.Name = "tlCustomHeader";
            this.tlCustomHeader.Size = new System.Drawing.Size(100, 21);
            this.tlCustomHeader.Visible = false;
            this.tlCustomHeader.TextChanged += new System.EventHandler(this.tlCustomHeader_TextChanged);
            // 
            // tlSearchType
            // 
            this.tlSearchType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tlSearchType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.matchesToolStripMenuItem,
            this.startWithToolStripMenuItem,
            this.containsToolStripMenuItem,
            this.notContainsToolStripMenuItem,
            this.wildCardToolStripMenuItem,
            this.wildCardNoneOfToolStripMenuItem});
            this.tlSearchType.Image = ((System.Drawing.Image)(resources.GetObject("tlSearchType.Image")));
            this.tlSearchType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlSearchType.Name = "tlSearchType";
            this.tlSearchType.Size = new System.Drawing.Size(67, 17);
            this.tlSearchType.Text = "Is Exactly";
            // 
            // matchesToolStripMenuItem
            // 
            this.matchesToolStripMenuItem.Name = "matchesToolStripMenuItem";
            this.matchesToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.matchesToolStripMenuItem.Text = "Is Exactly";
            this.matchesToolStripMenuItem.Click += new System.EventHandler(this.matchesToolStripMenuItem_Click_1);
            // 
            // startWithToolStripMenuItem
            // 
            this.startWithToolStripMenuItem.Name = "startWithToolStripMenuItem";
            this.startWithToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.startWithToolStripMenuItem.Text = "Starts with";
            this.startWithToolStripMenuItem.Click += new System.EventHandler(this.startWithToolStripMenuItem_Click_1);
            // 
            // containsToolStripMenuItem
            // 
            this.containsToolStripMenuItem.Name = "containsToolStripMenuItem";
            this.containsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.containsToolStripMenuItem.Text = "Contains";
            this.containsToolStripMenuItem.Click += new System.EventHandler(this.containsToolStripMenuItem_Click_1);
            // 
            // notContainsToolStripMenuItem
            // 
            this.notContainsToolStripMenuItem.Name = "notContainsToolStripMenuItem";
            this.notContainsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.notContainsToolStripMenuItem.Text = "Doesn\'t contain";
            this.notContainsToolStripMenuItem.Click += new System.EventHandler(this.notContainsToolStripMenuItem_Click_1);
            // 
            // wildCardToolStripMenuItem
            // 
            this.wildCardToolStripMenuItem.Name = "wildCardToolStripMenuItem";
            this.wildCardToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.wildCardToolStripMenuItem.Text = "Matches one of";
            this.wildCardToolStripMenuItem.ToolTipText = "Uses wildcards, could be comma separated list";
            this.wildCardToolStripMenuItem.Click += new System.EventHandler(this.wildCardToolStripMenuItem_Click);
            // 
            // wildCardNoneOfToolStripMenuItem
            // 
            this.wildCardNoneOfToolStripMenuItem.Name = "wildCardNoneOfToolStripMenuItem";
            this.wildCardNoneOfToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.wildCardNoneOfToolStripMenuItem.Text = "Matches none of";
            this.wildCardNoneOfToolStripMenuItem.ToolTipText = "Uses wildcards, could be comma separated list";
            this.wildCardNoneOfToolStripMenuItem.Click += new System.EventHandler(this.wildCardNoneOfToolStripMenuItem_Click_1);
            // 
            // tlSearch
            // 
            this.tlSearch.Name = "tlSearch";
            this.tlSearch.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tlSearch.Size = new System.Drawing.Size(200, 21);
            this.tlSearch.TextChanged += new System.EventHandler(this.tlSearch_TextChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            this.toolStripSeparator3.Visible = false;
            // 
            // FilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.toolStripSearch);
            this.MinimumSize = new System.Drawing.Size(SIZE, 0);
            this.Name = "FilterControl";
            this.Size = new System.Drawing.Size(FilterControl.SIZE, 23);
            this.toolStripSearch.ResumeLayout(false);
            this.toolStripSearch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Exposes the dropdown itself; setting its Text from outside skips the custom-header
        /// visibility and resize logic that the menu handlers run.
        /// </summary>
        public ToolStripDropDownButton SearchArea
        {
            get { return tlSearchArea; }
        }
        public ToolStripDropDownButton SearchType
        {
            get { return tlSearchType; }
        }

        /// <summary>
        /// Despite its name this returns the search text box, not the match-type dropdown.
        /// </summary>
        public ToolStripTextBox SearchTypeTextBox
        {
            get { return tlSearch; }
        }

        #endregion //Component Designer generated code

        #region EventMethod

        /// <summary>
        /// Each area handler sets the caption, then SetCustomHeaderVisibility recomputes
        /// _hasCustomHeader from that caption and resizes, and only then are listeners notified, so
        /// they see the finished state.
        /// </summary>
        private void subjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"Subject";
            _hasCustomHeader = false;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }

        private void fromToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"From";
            _hasCustomHeader = false;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }

        private void toToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"To";
            _hasCustomHeader = false;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }

        private void replyToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"Reply-To";
            _hasCustomHeader = false;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }

        private void bodyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"Body";
            _hasCustomHeader = false;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }

        /// <summary>
        /// The only area choice that shows the custom-header box.
        /// </summary>
        private void customHeaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchArea.Text = @"Custom header";
            _hasCustomHeader = true;
            SetCustomHeaderVisibility();
            OnControlStateChange();
        }



        /// <summary>
        /// Adds up the widths of all strip items, counting the header box only when
        /// _hasCustomHeader is set, and shrinks the search box by however much the sum exceeds SIZE
        /// plus a margin of 4 px with a custom header or 2 px without.
        /// </summary>
        private void ReSize()
        {
            int width = FilterControl.SIZE;
            int size = 0;
            foreach (ToolStripItem item in toolStripSearch.Items)
            {
                if (item != tlCustomHeader || _hasCustomHeader)
                    size = size + item.Width;
            }
            // Example: items summing to 470 with the header hidden give add = 20, so a 200 px
            // search box becomes 200 - 20 - 2 = 178. A sum under 450 makes add negative and the
            // box grows.
            int add = size - width;

            int customWidth = tlSearchArea.Text.Trim() == @"Custom header" ? 4 : 2;
            tlSearch.Size = new System.Drawing.Size(tlSearch.Width - add - customWidth, tlSearch.Height);
            toolStripSearch.Refresh();


        }

        /// <summary>
        /// Tracks whether the header box is shown; ReSize uses it to decide whether that box's
        /// width counts. SetCustomHeaderVisibility is the last to set it in every handler.
        /// </summary>
        private bool _hasCustomHeader;

        /// <summary>
        /// Each match-type handler copies the chosen item's tooltip to the dropdown, so the
        /// wildcard hint appears only for wildcard types, and resizes because the caption width
        /// changes.
        /// </summary>
        private void matchesToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = matchesToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Is Exactly";
            ReSize();
            OnControlStateChange();
        }

        private void startWithToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = startWithToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Starts with";
            ReSize();
            OnControlStateChange();
        }

        private void containsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = containsToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Contains";
            ReSize();
            OnControlStateChange();
        }

        private void notContainsToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = notContainsToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Doesn't contain";
            ReSize();
            OnControlStateChange();
        }


        /// <summary>
        /// Decides from the caption text rather than from which item was clicked, so it also works
        /// after SetSearchBlock sets the caption directly.
        /// </summary>
        private void SetCustomHeaderVisibility()
        {
            if (tlSearchArea.Text.Trim() == @"Custom header")
            {
                tlCustomHeader.Enabled = true;
                tlCustomHeader.Visible = true;
                _hasCustomHeader = true;
            }
            else
            {
                tlCustomHeader.Visible = false;
                tlCustomHeader.Enabled = false;
                _hasCustomHeader = false;
            }
            toolStripSearch.Refresh();
            ReSize();
        }


        #endregion //EventMethod

        private void wildCardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = wildCardToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Matches one of";
            ReSize(); OnControlStateChange();
        }

        private void wildCardNoneOfToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            tlSearchType.ToolTipText = wildCardNoneOfToolStripMenuItem.ToolTipText;
            tlSearchType.Text = @"Matches None Of";
            ReSize(); OnControlStateChange();
        }


        /// <summary>
        /// Raised after every area or type choice and every text change in either box, including
        /// changes made by SetDefault and SetSearchBlock.
        /// </summary>
        public event EventHandler ControlChangeState;

        private void OnControlStateChange()
        {
            // The null check lets the control raise the event with no subscribers without
            // throwing.
            if (ControlChangeState != null)
                ControlChangeState(this, new EventArgs());
        }

        private void tlCustomHeader_TextChanged(object sender, EventArgs e)
        {
            OnControlStateChange();
        }

        private void tlSearch_TextChanged(object sender, EventArgs e)
        {
            OnControlStateChange();
        }


        /// <summary>
        /// Joins captions and texts with no separators, e.g. "Subject" + "" + "Contains" +
        /// "invoice" gives "SubjectContainsinvoice"; the header text is included even when its box
        /// is hidden.
        /// </summary>
        public override string ToString()
        {
            return tlSearchArea.Text + tlCustomHeader.Text + tlSearchType.Text + tlSearch.Text;
                
        }
    }
}
