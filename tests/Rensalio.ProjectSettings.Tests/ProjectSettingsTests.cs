using System;
using System.IO;
using System.Xml;
using Rensalio.ProjectSettings.Exceptions;
using Xunit;

namespace Rensalio.ProjectSettings.Tests
{
    public class ProjectSettingsTests
    {
        private class NotesSection : ISettingsSection, ISectionCreator
        {
            private XmlDocument _document = new XmlDocument();

            public XmlDocument Document { get { return _document; } }

            public string InnerXml
            {
                get { return _document.InnerXml; }
                set { _document.InnerXml = value; }
            }

            public ISettingsSection Create(string xml)
            {
                NotesSection section = new NotesSection();
                section.InnerXml = string.IsNullOrEmpty(xml) ? "<notes/>" : xml;
                return section;
            }
        }

        private class Formatter : ISettingsFormatter
        {
            private string _accepts;

            public Formatter(string accepts) { _accepts = accepts; }

            public string Format(string text)
            {
                if (!text.Contains(_accepts))
                    throw new ConvertException("not mine");
                return "<project><version>3.0</version><projectid/><sections><notes><note>converted</note></notes></sections></project>";
            }
        }

        static ProjectSettingsTests()
        {
            new SectionsFactory().Register("notes", new NotesSection());
        }

        [Fact]
        public void SavedProjectOpensWithItsSectionsAndIdAndTheHashTracksEdits()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".PM4");
            try
            {
                ProjectSettings project = new ProjectSettings(new SectionsFactory(), null);
                project.Init();
                project.GetSection("notes").InnerXml = "<notes><note>first</note></notes>";
                Guid id = Guid.NewGuid();
                project.ProjectID = id;
                project.Save(path);
                Assert.Equal(project.MD5Hash, project.CalculateHash());

                XmlDocument file = new XmlDocument();
                file.Load(path);
                Assert.Equal("3.0", file.SelectSingleNode("project/version").InnerText);
                Assert.Equal(id.ToString(), file.SelectSingleNode("project/projectid").InnerText);

                ProjectSettings opened = new ProjectSettings(new SectionsFactory(), null);
                opened.Open(path, false);
                Assert.Equal(id, opened.ProjectID);
                Assert.Equal(path, opened.ProjectPath);
                Assert.Equal("<notes><note>first</note></notes>", opened.GetSection("notes").InnerXml);

                opened.CalculateInnerHash();
                Assert.Equal(opened.MD5Hash, opened.CalculateHash());
                opened.GetSection("notes").InnerXml = "<notes><note>edited</note></notes>";
                Assert.NotEqual(opened.MD5Hash, opened.CalculateHash());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void OldFileGoesThroughTheFormatterThatAcceptsIt()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pmo");
            try
            {
                File.WriteAllText(path, "<project><mailboxes/></project>");
                ProjectSettings project = new ProjectSettings(new SectionsFactory(), null);
                project.RegisterFormatter("other", new Formatter("<other"));
                project.RegisterFormatter("old", new Formatter("<mailboxes"));
                project.Open(path, false);
                Assert.Equal("<notes><note>converted</note></notes>", project.GetSection("notes").InnerXml);

                File.WriteAllText(path, "<project><unknown/></project>");
                Assert.Throws<ConvertException>(delegate { project.Open(path, false); });
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
