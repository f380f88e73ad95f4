/*
 * The filter page of a custom task: conditions picked by area and operation from the row's menus
 * and combined with AND and OR, and the bounce-failure filter. Both are saved in the task and come
 * back from the saved project file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rensalio.PopMonger;
using Rensalio.PopMonger.Filters;
using Rensalio.PopMonger.Mailboxes;
using SyvaRex.PopMonger.FilterControl;
using SyvaRex.PopMonger.FilterControl.HelperTypes;
using SyvaRex.PopMongerUI;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class InboundFilterTests
    {
        private static void Pick(FilterControl row, string area, string operation, string text)
        {
            InboundUi.Get<ToolStripMenuItem>(row, area).PerformClick();
            InboundUi.Get<ToolStripMenuItem>(row, operation).PerformClick();
            InboundUi.Get<ToolStripTextBox>(row, "tlSearch").Text = text;
        }

        [Fact]
        public void Filters_ConditionsByAreaAndOperation_CombinedWithAndOr_AndTheBounceFilter_AreSavedInTheTask()
        {
            string project = Path.Combine(Path.GetTempPath(), "pm-filters-" + Guid.NewGuid().ToString("N") + ".PM4");
            InboundUi.Run(delegate(UiRunner runner, InboundUi ui)
            {
                Mailbox mailbox = InboundMailboxTests.AddMailboxWithWizard(ui, "Filters", "filters", 10110);
                CheckMailTask task = InboundActionTests.NewCustomTask(ui, mailbox);

                InboundUi.Click(ui.Page<TaskWizardPage>(), "buttonAddFilter");
                FilterPage page = ui.Page<FilterPage>();
                InboundUi.Type(page, "textBoxFilterName", "Conditions");
                InboundUi.Tick(page, "HeaderFilterRadioButton", true);
                FilterLayoutPanel panel = InboundUi.Get<FilterLayoutPanel>(page, "flowLayoutPanel");
                Pick(InboundUi.Get<FilterControl>(panel.Controls[0], "_content"), "subjectToolStripMenuItem", "containsToolStripMenuItem", "news");
                InboundUi.Click(panel.Controls.OfType<AddControl>().Single(), "btnAdd");
                CombineFilterControl second = (CombineFilterControl)panel.Controls[1];
                InboundUi.Get<ToolStripItem>(second, "tbOR").PerformClick();
                Pick(InboundUi.Get<FilterControl>(second, "_content"), "fromToolStripMenuItem", "startWithToolStripMenuItem", "boss");
                InboundUi.Click(panel.Controls.OfType<AddControl>().Single(), "btnAdd");
                Pick(InboundUi.Get<FilterControl>(panel.Controls[2], "_content"), "bodyToolStripMenuItem", "wildCardNoneOfToolStripMenuItem", "*spam*, *ads*");
                ui.Apply();

                InboundUi.Click(ui.Page<TaskWizardPage>(), "buttonAddFilter");
                InboundUi.Type(page, "textBoxFilterName", "Bounces");
                InboundUi.Tick(page, "BounceRadioButton", true);
                ui.Apply();

                ui.Engine.SaveAs(project);
                ui.Engine.Open(project);
                task = ui.Engine.MailboxService.Mailboxes.Single().Tasks.Single();
                PopMongerFilterComposite conditions = (PopMongerFilterComposite)task.Filters.Single(f => f.Name == "Conditions");
                Assert.False(conditions.BounceFailure);
                Assert.Equal(new[] { SearchArea.Subject, SearchArea.From, SearchArea.Body }, conditions.SearchBlocks.Select(b => b.Block.SearchArea).ToArray());
                Assert.Equal(new[] { SearchType.Contains, SearchType.StartWith, SearchType.WildcardsMatchesNoneOneOf }, conditions.SearchBlocks.Select(b => b.Block.SearchType).ToArray());
                Assert.Equal(new[] { SearchOperation.None, SearchOperation.OR, SearchOperation.AND }, conditions.SearchBlocks.Select(b => b.SearchOperation).ToArray());
                Assert.Equal(new[] { "*spam*", "*ads*" }, conditions.SearchBlocks[2].Block.SearchStrings);
                Assert.True(((PopMongerFilterComposite)task.Filters.Single(f => f.Name == "Bounces")).BounceFailure);
            });
        }
    }
}
