/*
 * The Outbound section: the project's mail messages listed, added, edited (plain text and HTML)
 * and deleted through its pages, and a mail made for a page of another section handed back to it.
 */
using System;
using System.Windows.Forms;
using Microsoft.ConsultingServices.HtmlEditor;
using Rensalio.PopMonger.MailBodys;
using Rensalio.PopMonger.MailBodys.HelperClass;
using SyvaRex;
using SyvaRex.Components;
using SyvaRex.OutBounds.HelperTypes;
using SyvaRex.Retanslator.Events;
using SyvaRex.State;
using Xunit;

namespace PopMonger.Tests
{
    [Collection("MainForm")]
    public class OutboundTests
    {
        private static MailBody FindMail(IMailBodiesService service, string name)
        {
            foreach (MailBody body in service.MailBodies)
            {
                if (body.Name == name)
                {
                    return body;
                }
            }
            return null;
        }

        [Fact]
        public void MailMessages_AddEditAndDelete_PlainTextAndHtml()
        {
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                IMailBodiesService service = ui.Application.PopMongerUIManager.PopMonger.MailBodiesService;
                ui.OpenSection(States.Outbound);
                WizardControl wizard = ui.Application.OutBoundsMailsUIManager.RightPane.Wizard;
                object list = wizard.CurrentItem;
                DataGridView grid = SectionUi.Field<DataGridView>(list, "dataGridViewOutBoundMail");

                SectionUi.Click(list, "btnAdd");
                object page = wizard.CurrentItem;
                SectionUi.Field<TextBox>(page, "tBName").Text = "Welcome";
                SectionUi.Field<RichTextBox>(page, "rtbPlainText").Text = "Hello, reader.";
                HtmlEditorControl html = SectionUi.Field<HtmlEditorControl>(page, "htmlEditorControl");
                html.InnerHtml = "<p>Hello, <b>reader</b>.</p>";
                SectionUi.Apply(wizard);

                Assert.Same(list, wizard.CurrentItem);
                MailBody mail = FindMail(service, "Welcome");
                Assert.Equal("Hello, reader.", mail.PlainBody);
                Assert.Equal("<p>Hello, <b>reader</b>.</p>", mail.HtmlBody);
                Assert.True(SectionUi.HasRow(grid, mail));

                // A second mail of the same name is refused.
                SectionUi.Click(list, "btnAdd");
                SectionUi.Field<TextBox>(page, "tBName").Text = "Welcome";
                SectionUi.Apply(wizard);
                Assert.True(wizard.ErrorMessageLabel.Visible);
                Assert.Single(service.MailBodies);
                SectionUi.Field<TextBox>(page, "tBName").Text = "";
                SectionUi.Click(wizard, "_backButton");
                SectionUi.SelectRow(grid, delegate(object tag) { return tag == mail; });
                SectionUi.Click(list, "btnEdit");
                Assert.Equal("<p>Hello, <b>reader</b>.</p>", html.InnerHtml);
                Assert.Equal("Hello, reader.", html.PlainText);
                SectionUi.Field<TextBox>(page, "tBName").Text = "Welcome letter";
                html.InnerHtml = "<p>Welcome!</p>";
                SectionUi.Apply(wizard);
                Assert.Same(mail, FindMail(service, "Welcome letter"));
                Assert.Equal("<p>Welcome!</p>", mail.HtmlBody);
                Assert.Equal("Hello, reader.", mail.PlainBody);
                Assert.Equal("Welcome letter", grid.Rows[0].Cells["colName"].Value);

                runner.MessageAnswer = DialogResult.Yes;
                SectionUi.SelectRow(grid, delegate(object tag) { return tag == mail; });
                SectionUi.Click(list, "btnDelete");
                Assert.Empty(service.MailBodies);
                Assert.Equal(0, grid.Rows.Count);
                ui.CloseSavingProject(runner);
            });
        }

        [Fact]
        public void WizardCall_AMailMadeForAnInboundPage_IsHandedBackAndTheInboundSectionShownAgain()
        {
            SectionUi.Run(delegate(UiRunner runner, SectionUi ui)
            {
                IWizardCallRetranslatorService relay = (IWizardCallRetranslatorService)ui.Application.GetService(typeof(IWizardCallRetranslatorService));
                MailBody handedBack = null;
                relay.WizardCallCreateMailEvent += delegate(object sender, WizardCallCreateMailEventArgs e) { handedBack = e.MailBody; };

                // What an action page does for its "new mail..." choice.
                ui.States.SaveState();
                ui.OpenSection(States.Outbound);
                ui.Edit(new FromInboundCreateMailStub());
                WizardControl wizard = ui.Application.OutBoundsMailsUIManager.RightPane.Wizard;
                object page = wizard.CurrentItem;
                Assert.False(wizard.CanApply);

                SectionUi.Field<TextBox>(page, "tBName").Text = "Reply text";
                SectionUi.Field<RichTextBox>(page, "rtbPlainText").Text = "Thank you.";
                Assert.True(wizard.CanNext);
                SectionUi.Next(wizard);

                Assert.NotNull(handedBack);
                Assert.Equal("Reply text", handedBack.Name);
                Assert.Same(handedBack, FindMail(ui.Application.PopMongerUIManager.PopMonger.MailBodiesService, "Reply text"));
                Assert.Equal(States.Inbound, ui.States.CurrentState.StateName);
                ui.CloseSavingProject(runner);
            });
        }
    }
}
