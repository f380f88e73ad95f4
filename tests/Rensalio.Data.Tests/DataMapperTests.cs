using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Rensalio.Data;
using Rensalio.Data.DataMappers;
using Xunit;

namespace Rensalio.Data.Tests
{
    public class DataMapperTests : IDisposable
    {
        private string _folder = Path.Combine(Path.GetTempPath(), "m5data-" + Guid.NewGuid().ToString("N"));

        public DataMapperTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        // The <connection> document as 006 UpdateDataBaseAction writes it.
        private static string Xml(string type, params string[] data)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("connection");
            doc.AppendChild(root);
            XmlElement typeNode = doc.CreateElement("type");
            typeNode.InnerText = type;
            root.AppendChild(typeNode);
            XmlElement connectionData = doc.CreateElement("connectionData");
            for (int i = 0; i < data.Length; i += 2)
            {
                XmlElement node = doc.CreateElement(data[i]);
                node.InnerText = data[i + 1];
                connectionData.AppendChild(node);
            }
            root.AppendChild(connectionData);
            return doc.OuterXml;
        }

        private string CsvXml(string path)
        {
            return Xml("csvserver", "connectionString", path, "delimeter", ",", "firstRowHeader", "true");
        }

        private string ExcelXml(string path, string sheet, string range)
        {
            return Xml("excelserver", "connectionString", path, "firstRowHeader", "true", "readonly", "false",
                "worksheet", sheet, "range", range);
        }

        private string MakeWorkbook()
        {
            string path = Path.Combine(_folder, "list.xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Subscribers");
            string[][] rows = { new string[] { "Email", "Name", "Date" }, new string[] { "a@example.com", "Ann", "" },
                new string[] { "b@example.com", "Bob", "x" } };
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    row.CreateCell(c).SetCellValue(rows[r][c]);
                }
            }
            sheet.GetRow(1).CreateCell(3).SetCellValue("outside the range");
            IRow other = book.CreateSheet("Other").CreateRow(0);
            other.CreateCell(0).SetCellValue(7);
            other.CreateCell(1).SetCellValue(7);
            using (FileStream stream = File.Create(path))
            {
                book.Write(stream);
            }
            return path;
        }

        [Fact]
        public void Csv_UpdateWritesChangedCellAndNewRow()
        {
            string path = Path.Combine(_folder, "list.csv");
            File.WriteAllText(path, "Email,Name\na@example.com,Ann\nb@example.com,\"Bob, Jr\"\n");

            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(CsvXml(path));
            mapper.Open();
            mapper.Load();
            Assert.Equal(2, mapper.Table.Rows.Count);
            Assert.Equal("Bob, Jr", mapper.Table.Rows[1]["Name"]);
            mapper.Table.Rows[0]["Name"] = "Anna";
            mapper.Table.Rows.Add("c@example.com", "Cid");
            mapper.Update();
            mapper.Close();

            IM5DataMaper reread = new M5DataManager().DataMaperFactory.Create(CsvXml(path));
            reread.Load();
            Assert.Equal(3, reread.Table.Rows.Count);
            Assert.Equal("Anna", reread.Table.Rows[0]["Name"]);
            Assert.Equal("Bob, Jr", reread.Table.Rows[1]["Name"]);
            Assert.Equal("c@example.com", reread.Table.Rows[2]["Email"]);
        }

        [Fact]
        public void Csv_UpdateSchemaAddsColumn()
        {
            string path = Path.Combine(_folder, "list.csv");
            File.WriteAllText(path, "Email\na@example.com\n");

            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(CsvXml(path));
            mapper.Load();
            mapper.Schema.Columns.Add(new DataSchemaColumn("Date"));
            mapper.UpdateSchema();
            mapper.Table.Rows[0]["Date"] = "2024-01-02";
            mapper.Update();

            Assert.Equal(new string[] { "Email,Date", "a@example.com,2024-01-02" }, File.ReadAllLines(path));
        }

        [Fact]
        public void Factory_GivesEachCallerItsOwnMapper()
        {
            string first = Path.Combine(_folder, "first.csv");
            string second = Path.Combine(_folder, "second.csv");
            File.WriteAllText(first, "Email\n");
            File.WriteAllText(second, "Email\n");
            DataMaperFactory factory = new M5DataManager().DataMaperFactory;

            IM5DataMaper one = factory.Create(CsvXml(first));
            IM5DataMaper two = factory.Create(CsvXml(second));

            Assert.NotSame(one, two);
            Assert.Equal(first, one.ConnectionData.ConnectionString);
        }

        [Fact]
        public void Excel_ListsWorksheets()
        {
            string path = MakeWorkbook();
            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(
                Xml("excelserver", "connectionString", path, "readonly", "true"));
            mapper.Open();
            try
            {
                ReadOnlyCollection<string> sheets = ((ExcelDataMapper)mapper).GetExcelWorkSheets();
                Assert.Equal(new string[] { "Subscribers", "Other" }, sheets);
            }
            finally
            {
                mapper.Close();
            }
        }

        [Fact]
        public void Excel_LoadReadsRangeAndUpdateWritesBack()
        {
            string path = MakeWorkbook();
            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(ExcelXml(path, "Subscribers", "$A$1:$C$1"));
            mapper.Open();
            try
            {
                mapper.Load();
                Assert.Equal(new string[] { "Email", "Name", "Date" },
                    new string[] { mapper.Table.Columns[0].ColumnName, mapper.Table.Columns[1].ColumnName, mapper.Table.Columns[2].ColumnName });
                Assert.Equal(3, mapper.Table.Columns.Count);
                Assert.Equal(2, mapper.Table.Rows.Count);
                Assert.Equal("x", mapper.Table.Rows[1]["Date"]);

                mapper.Table.Rows[0]["Date"] = "today";
                mapper.Table.Rows.Add("c@example.com", "Cid", "");
                mapper.Update();
            }
            finally
            {
                mapper.Close();
            }

            using (FileStream stream = File.OpenRead(path))
            {
                ISheet sheet = new XSSFWorkbook(stream).GetSheet("Subscribers");
                Assert.Equal("today", sheet.GetRow(1).GetCell(2).StringCellValue);
                Assert.Equal("outside the range", sheet.GetRow(1).GetCell(3).StringCellValue);
                Assert.Equal("c@example.com", sheet.GetRow(3).GetCell(0).StringCellValue);
                Assert.Equal("Cid", sheet.GetRow(3).GetCell(1).StringCellValue);
            }
        }

        [Fact]
        public void Excel_WithoutAHeaderRowTheFirstRowIsData()
        {
            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(Xml("excelserver", "connectionString", MakeWorkbook(),
                "firstRowHeader", "false", "readonly", "true", "worksheet", "Other", "range", "$A$1:$B$1"));
            mapper.Open();
            try
            {
                mapper.Load();
                Assert.Equal("Field 2", mapper.Table.Columns[1].ColumnName);
                Assert.Equal("7", mapper.Table.Rows[0][1]);
            }
            finally
            {
                mapper.Close();
            }
        }

        [Fact]
        public void Excel_MissingWorkbookGivesM5DataException()
        {
            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(
                ExcelXml(Path.Combine(_folder, "none.xlsx"), "Subscribers", "$A$1:$C$1"));

            M5DataException ex = Assert.Throws<M5DataException>(delegate { mapper.Open(); });
            Assert.Contains("not found", ex.Message);
        }

        [Fact]
        public void SqlServer_FailedConnectionGivesM5DataException()
        {
            // Nothing listens on this port of 127.0.0.1: the connection is refused.
            IM5DataMaper mapper = new M5DataManager().DataMaperFactory.Create(Xml("sqlserver",
                "connectionString", "Data Source=127.0.0.1,1;Initial Catalog=List;User ID=m5;Password=m5;Connect Timeout=3",
                "selectCommand", "SELECT * FROM [List]"));

            Assert.Throws<M5DataException>(delegate { mapper.Load(); });
        }
    }
}
