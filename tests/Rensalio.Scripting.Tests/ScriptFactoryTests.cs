using System;
using System.Collections.Generic;
using System.IO;
using Rensalio.Common;
using Rensalio.Common.Helpers;
using Xunit;

namespace Rensalio.Scripting.Tests
{
    /// <summary>
    /// The message object a script sees as "popmonger"; records what the script asks for.
    /// </summary>
    public class RecordingScriptObject : IScriptObject
    {
        public List<string> Fields = new List<string>(new string[] { "first", "second value" });
        public List<string> Replies = new List<string>();

        public string MessageText { get { return HeaderText + "\r\n" + BodyText; } }
        public string BodyText { get { return "Hello"; } }
        public string HeaderText { get { return "From: a@example.org\r\nSubject: Order 42\r\n"; } }
        public string HeaderField(string headerName) { return headerName == "Subject" ? "Order 42" : ""; }
        public int MIMEPartsCount { get { return 0; } }
        public string MIMEPart(int number) { return ""; }
        public int FieldsCount { get { return Fields.Count; } }
        public string Field(int i) { return Fields[i]; }
        public string FailedAddress { get { return "failed@example.org"; } }
        public void SaveToFile(string file_name, string text_to_save, bool IsAppend) { }
        public void SendMail(string from_address, string to_address, string subject_text, string body_text, string ex_headers) { }
        public void ReplyWithText(string from_address, string subject, string reply_text)
        {
            Replies.Add(from_address + "|" + subject + "|" + reply_text);
        }
        public void RedirectMessage(string address) { }
    }

    public class ScriptFactoryTests
    {
        private static RecordingScriptObject Run(string engine, string script, string phpPath)
        {
            RecordingScriptObject obj = new RecordingScriptObject();
            IScriptEngine e = new ScriptFactory().GetEngine(engine);
            if (phpPath != null)
                e.RegisterExternalObject(CommonStringHelper.path, phpPath);
            e.RegisterExternalObject("popmonger", obj);
            e.Prepare(script);
            e.Run();
            return obj;
        }

        [Fact]
        public void CSharpScriptReadsFieldAndReplies()
        {
            RecordingScriptObject obj = Run(CommonStringHelper.csharp,
                "<?\npopmonger.ReplyWithText(\"me@example.org\", \"Re: \" + popmonger.HeaderField(\"Subject\"), popmonger.Field(1));\n?>", null);
            Assert.Equal(new string[] { "me@example.org|Re: Order 42|second value" }, obj.Replies.ToArray());
        }

        [Fact]
        public void JScriptReadsFieldAndReplies()
        {
            // the object is visible by name and its members are global (SCRIPTITEM_GLOBALMEMBERS)
            RecordingScriptObject obj = Run(CommonStringHelper.jscript,
                "<?\nvar s = popmonger.FieldsCount + ' ' + Field(1);\nReplyWithText(popmonger.FailedAddress, 'Re', s);\n?>", null);
            Assert.Equal(new string[] { "failed@example.org|Re|2 second value" }, obj.Replies.ToArray());
        }

        [Fact]
        public void PhpScriptReplyGoesToTheObject()
        {
            string dir = Path.Combine(Path.GetTempPath(), "php-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // the engine writes src.php into the program's data folder (made by the setup on Windows)
            Directory.CreateDirectory(PathHelper.PathToBaseDirectory());
            try
            {
                System.Diagnostics.Process ln = System.Diagnostics.Process.Start("ln", "-s /usr/bin/php \"" + Path.Combine(dir, "php.exe") + "\"");
                ln.WaitForExit();
                RecordingScriptObject obj = Run(CommonStringHelper.phpscript,
                    "<?\n$popmonger->ReplyWithText(\"me@example.org\", \"Re: \" . $popmonger->HeaderField(\"Subject\"), $popmonger->Field(1) . \" & <more>\");\n?>", dir);
                Assert.Equal(new string[] { "me@example.org|Re: Order 42|second value & <more>" }, obj.Replies.ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SyntaxErrorGivesScriptExceptionWithItsLine()
        {
            ScriptException ex = Assert.Throws<ScriptException>(delegate
            {
                Run(CommonStringHelper.csharp, "<?\nstring s = \"a\";\nint x = ;\n?>", null);
            });
            Assert.Equal(3, ex.Errors[0].Line);
        }

        [Fact]
        public void VBScriptIsNotAvailable()
        {
            ScriptException ex = Assert.Throws<ScriptException>(delegate
            {
                Run(CommonStringHelper.vbscript, "<?\nMsgBox \"hi\"\n?>", null);
            });
            Assert.Contains("not available", ex.Message);
        }
    }
}
