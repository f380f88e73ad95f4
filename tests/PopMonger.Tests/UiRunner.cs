/*
 * Runs test code on its own STA thread, as the program's UI runs, and answers the modal dialogs the
 * code opens there: a timer of that thread fills a file dialog's name and presses its button, and
 * presses a message box's button, so the handlers go on as after a user's answer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace PopMonger.Tests
{
    internal sealed class UiRunner
    {
        private readonly Queue<string> _fileNames = new Queue<string>();
        private readonly List<object> _dialogOwners = new List<object>();
        private readonly List<string> _messages = new List<string>();
        private DialogResult _messageAnswer = DialogResult.OK;

        /// <summary>
        /// Texts of the message boxes answered so far.
        /// </summary>
        public List<string> Messages
        {
            get { return _messages; }
        }

        /// <summary>
        /// The button pressed in the next message boxes (OK where the box has no such button).
        /// </summary>
        public DialogResult MessageAnswer
        {
            get { return _messageAnswer; }
            set { _messageAnswer = value; }
        }

        /// <summary>
        /// The name typed into the next file dialog (null cancels it).
        /// </summary>
        public void EnqueueFileName(string path)
        {
            _fileNames.Enqueue(path);
        }

        /// <summary>
        /// Pages, besides the open forms, whose file dialogs are answered.
        /// </summary>
        public List<object> DialogOwners
        {
            get { return _dialogOwners; }
        }

        public static void Run(Action<UiRunner> body)
        {
            UiRunner runner = new UiRunner();
            Exception error = null;
            Thread thread = new Thread(delegate()
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 200;
                timer.Tick += delegate { runner.AnswerDialogs(); };
                timer.Start();
                try
                {
                    body(runner);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(4)))
            {
                throw new TimeoutException("The UI thread did not finish.");
            }
            if (error != null)
            {
                throw new Exception("UI thread failed: " + error.Message, error);
            }
        }

        /// <summary>
        /// Lets the UI thread handle its messages for a while.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            while (DateTime.Now < end);
        }

        private void AnswerDialogs()
        {
            foreach (Form form in new List<Form>(EnumerateForms()))
            {
                if (!form.Visible || !form.Modal)
                {
                    continue;
                }
                if (form.GetType().FullName.Contains("MessageBox"))
                {
                    _messages.Add(form.Text + ": " + MessageText(form));
                    PressButton(form, _messageAnswer);
                }
            }
            foreach (FileDialog dialog in OpenFileDialogs())
            {
                ComboBox name = GetField(dialog, "fileNameComboBox") as ComboBox;
                Button ok = GetField(dialog, "openSaveButton") as Button;
                if (name != null && ok != null && ok.Visible && _fileNames.Count > 0)
                {
                    string fileName = _fileNames.Dequeue();
                    name.Text = fileName;
                    ((Button)GetField(dialog, fileName == null ? "cancelButton" : "openSaveButton")).PerformClick();
                }
            }
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        /// <summary>
        /// File dialogs held by the fields of the open forms and the dialog owners (the dialog's own
        /// window is not a Form of OpenForms).
        /// </summary>
        private IEnumerable<FileDialog> OpenFileDialogs()
        {
            List<object> owners = new List<object>(EnumerateForms());
            owners.AddRange(_dialogOwners);
            foreach (object form in owners)
            {
                foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                {
                    if (typeof(FileDialog).IsAssignableFrom(field.FieldType))
                    {
                        FileDialog dialog = field.GetValue(form) as FileDialog;
                        if (dialog != null)
                        {
                            yield return dialog;
                        }
                    }
                }
            }
        }

        private static string MessageText(Form form)
        {
            object text = GetField(form, "msgbox_text");
            return text == null ? "" : text.ToString();
        }

        /// <summary>
        /// Closes a message box with answer when it has that button, else with its first button.
        /// </summary>
        private static void PressButton(Form form, DialogResult answer)
        {
            object kind = GetField(form, "msgbox_buttons");
            MessageBoxButtons buttons = kind == null ? MessageBoxButtons.OK : (MessageBoxButtons)kind;
            DialogResult[] allowed;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    allowed = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.YesNo:
                    allowed = new DialogResult[] { DialogResult.Yes, DialogResult.No };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    allowed = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.RetryCancel:
                    allowed = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    allowed = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    break;
                default:
                    allowed = new DialogResult[] { DialogResult.OK };
                    break;
            }
            form.DialogResult = Array.IndexOf(allowed, answer) >= 0 ? answer : allowed[0];
        }

        internal static object GetField(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return field.GetValue(target);
                }
            }
            return null;
        }
    }
}
