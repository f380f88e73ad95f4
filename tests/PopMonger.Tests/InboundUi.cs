/*
 * Drives the Inbound section of the main window as a user does: the pages are the ones
 * PopmongerUIManager registered in the section's wizard; text is typed into their boxes, boxes
 * ticked and the wizard's Back, Next and Apply buttons pressed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SyvaRex;
using SyvaRex.Components;
using SyvaRex.State;

namespace PopMonger.Tests
{
    internal sealed class InboundUi
    {
        private sealed class FormContext : System.Threading.SynchronizationContext
        {
            private readonly Control _control;

            public FormContext(Control control) { _control = control; }

            public override void Post(System.Threading.SendOrPostCallback d, object state) { _control.BeginInvoke(d, state); }

            public override void Send(System.Threading.SendOrPostCallback d, object state) { _control.Invoke(d, state); }
        }

        public readonly MainForm Form;
        public readonly SyvaRexApplication Application;
        public readonly WizardControl Wizard;

        public InboundUi()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pm-inbound-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            Form = new MainForm();
            Form.Show();
            // Mono's forms context posts to the first UI thread of the process; each test has its own.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new FormContext(Form));
            UiRunner.Pump(300);
            Application = (SyvaRexApplication)UiRunner.GetField(Form, "_application");
            Wizard = Application.PopMongerUIManager.RightPane.Wizard;
            // New mailboxes go through the wizard without asking.
            Application.ApplicationSettings.WizadShowMessage = false;
            Application.ApplicationSettings.WizadEnable = true;
        }

        /// <summary>
        /// Closes the window without its questions about unsaved work (the way the program ends
        /// on a restart message).
        /// </summary>
        public void Close()
        {
            Form.GetType().GetField("_isRestartMessageExit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(Form, true);
            Form.Close();
        }

        /// <summary>
        /// Runs body on a UI thread with a new main window, which is closed afterwards even when
        /// the body fails (a window left open would hold up the next test's dialogs).
        /// </summary>
        public static void Run(Action<UiRunner, InboundUi> body)
        {
            UiRunner.Run(delegate(UiRunner runner)
            {
                InboundUi ui = new InboundUi();
                try
                {
                    body(runner, ui);
                }
                finally
                {
                    ui.Close();
                }
            });
        }

        public Rensalio.PopMonger.PopMonger Engine
        {
            get { return Application.PopMongerUIManager.PopMonger; }
        }

        public T Page<T>() where T : class
        {
            foreach (IWizardItem item in ((Dictionary<string, IWizardItem>)UiRunner.GetField(Wizard, "_pages")).Values)
            {
                if (item is T) return item as T;
            }
            throw new InvalidOperationException("No page " + typeof(T).Name);
        }

        public void Edit(object item)
        {
            ((IUIStateService)Application.GetService(typeof(IUIStateService))).CurrentState.DoEdit(item);
            UiRunner.Pump(50);
        }

        public static T Get<T>(object owner, string name) where T : class
        {
            T value = UiRunner.GetField(owner, name) as T;
            if (value == null) throw new InvalidOperationException("No control " + name);
            return value;
        }

        public static void Type(object owner, string name, string text)
        {
            Get<Control>(owner, name).Text = text;
        }

        public static void Tick(object owner, string name, bool value)
        {
            Control control = Get<Control>(owner, name);
            if (control is RadioButton) ((RadioButton)control).Checked = value;
            else ((CheckBox)control).Checked = value;
        }

        public static void Click(object owner, string name)
        {
            Get<Button>(owner, name).PerformClick();
            UiRunner.Pump(50);
        }

        public void Next() { Click(Wizard, "_nextButton"); }

        public void Back() { Click(Wizard, "_backButton"); }

        public void Apply() { Click(Wizard, "_applyButton"); }

        /// <summary>
        /// Selects the row of the grid whose tag is item.
        /// </summary>
        public static void Select(object owner, string grid, object item)
        {
            DataGridView view = Get<DataGridView>(owner, grid);
            foreach (DataGridViewRow row in view.Rows)
            {
                if (row.Tag == item) view.CurrentCell = row.Cells[1];
            }
        }

        /// <summary>
        /// Picks an item of a drop-down list as the user does (the list's committed-selection
        /// handler runs).
        /// </summary>
        public static void Choose(object owner, string combo, string handler, object item)
        {
            ComboBox box = Get<ComboBox>(owner, combo);
            box.SelectedItem = item;
            owner.GetType().GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Invoke(owner, new object[] { box, EventArgs.Empty });
            UiRunner.Pump(50);
        }

        /// <summary>
        /// Sends a message through the test SMTP server on 127.0.0.1:10025, which files it in the
        /// user's Maildir that dovecot serves.
        /// </summary>
        public static void Deliver(string user, string from, string subject, string body)
        {
            using (System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient("127.0.0.1", 10025))
            {
                smtp.Send(from, user + "@localhost", subject, body);
            }
        }

        /// <summary>
        /// The messages in the user's Maildir.
        /// </summary>
        public static string[] Messages(string user)
        {
            List<string> messages = new List<string>();
            foreach (string sub in new string[] { "new", "cur" })
            {
                string folder = Path.Combine(Path.Combine(Path.Combine("/tmp/pm-mail", user), "Maildir"), sub);
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder)) messages.Add(File.ReadAllText(file));
                }
            }
            return messages.ToArray();
        }

        public static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end) UiRunner.Pump(100);
            return done();
        }
    }
}
