/*
 * Reads a delimited text file line by line into a DataTable whose columns are all strings. Each
 * line is split by ParseCSVLine, which calls ParseCSVField repeatedly with a shared cursor;
 * FindNextSingleQuote finds where a quoted field ends. The column count is the largest field count
 * of any line, so shorter rows leave their trailing cells null. Column names come from the first
 * line when requested, otherwise they are "Field 1", "Field 2" and so on.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Permissions;


namespace Rensalio.Data.DataMappers
{
    public sealed class CsvParser
    {
        [FileIOPermission(SecurityAction.Demand)]
        public DataTable ParseCSVFile(string filepath, char delimiter, bool firstRow)
        {
            DataTable dataTable = new DataTable();

            if (!File.Exists(filepath))
                throw new M5DataException("File not found at path " + filepath);

            using (StreamReader reader = new StreamReader(filepath))
            {
                List<List<string>> content = new List<List<string>>();
                string line = reader.ReadLine();
                while (line != null)
                {
                    content.Add(ParseCSVLine(line, delimiter));
                    line = reader.ReadLine();
                }

                // For example, lines with 2, 4 and 3 fields give 4 columns. An empty file gives 0
                // columns, so content[0] is never read.
                int maxColumnCount = 0;
                for (int i = 0; i < content.Count; i++)
                {
                    if (content[i].Count > maxColumnCount)
                        maxColumnCount = content[i].Count;
                }

                for (int i = 0; i < maxColumnCount; i++)
                {
                    DataColumn heading = new DataColumn();
                    if (firstRow)
                    {
                        string columnName = string.Empty;

                        // A header shorter than the widest line is padded with generated names.
                        // For example, header "a,b" over three-field data gives a, b, Field 3.
                        // Empty header names are also replaced.
                        if (i < content[0].Count)
                        {
                            columnName = content[0][i];
                            
                            if (string.IsNullOrEmpty(columnName))
                                columnName = "Field " + (i + 1);
                        }
                        else
                        {
                            columnName = "Field " + (i + 1);
                        }

                        // Duplicates throw instead of being renamed, including when a generated
                        // "Field n" matches a header name already used.
                        if (dataTable.Columns.Contains(columnName))
                            throw new M5DataException("Double column name " + columnName);

                        heading.ColumnName = columnName;
                    }
                    else
                    {                            
                        heading.ColumnName = "Field " + (i + 1);
                    }

                    heading.DataType = typeof(string);
                    dataTable.Columns.Add(heading);
                }
                
                // With a header row, data starts at the second line.
                for (int i = firstRow == true ? 1 : 0; i < content.Count; i++)
                {
                    DataRow row = dataTable.NewRow();
                    // Only the fields present on the line are set; later cells keep their default
                    // null value.
                    for (int j = 0; j < content[i].Count; j++)
                        row[j] = content[i][j];
                    dataTable.Rows.Add(row);
                }
            }

            return dataTable;
        }

        private List<string> ParseCSVLine(string str, char delimiter)
        {
            // pos is the index of the delimiter before the next field. Starting at -1 acts as a
            // delimiter before the first field. For "a,b" the first call returns "a" and leaves
            // pos at 1, and the second returns "b" and sets pos to 3, which ends the loop. An
            // empty line yields one empty field.
            int pos = -1;
            List<string> res = new List<string>();
            while (pos < str.Length)
            {
                res.Add(ParseCSVField(str, ref pos, delimiter));
            }
            return res;
        }

        private string ParseCSVField(string str, ref int pos, char delimiter)
        {
            // pos on the last character means the line ends with a delimiter, so there is one more
            // empty field. "a," gives ["a", ""].
            if (pos == str.Length - 1)
            {
                pos++;
                return "";
            }
            int nextPos = pos + 1;
            if (str[nextPos] == '"')
            {
                // A quote as the very last character is returned as a literal quote.
                if (nextPos == str.Length - 1)
                {
                    pos = nextPos + 1;
                    return "\"";
                }
                // Inside the quotes, "" becomes ". pos moves one past the closing quote, onto the
                // delimiter expected there. For "x,y",z the field x,y is returned and pos is 5.
                // With no closing quote, the field runs to the end of the line.
                int posNextQuote = FindNextSingleQuote(str, nextPos + 1);
                pos = posNextQuote + 1;
                return str.Substring(nextPos + 1, posNextQuote - nextPos - 1).Replace("\"\"", "\"");

            }
            // An unquoted field runs up to the next delimiter, and pos is left on that delimiter.
            int nextSep = str.IndexOf(delimiter, nextPos);
            if (nextSep == -1)
            {
                pos = str.Length;
                return str.Substring(nextPos);
            }
            pos = nextSep;
            return str.Substring(nextPos, nextSep - nextPos);
        }

        private int FindNextSingleQuote(string str, int pos)
        {
            int i = pos - 1;
            // A pair of quotes is skipped as an escaped quote. The index of the first lone quote
            // is returned, or the line length if there is none.
            while (++i < str.Length)
            {
                if (str[i] == '"')
                {
                    if (i < str.Length - 1 && str[i + 1] == '"')
                        i++;
                    else
                        return i;
                }
            }
            return i;
        }

        /// <summary>
        /// Has no body, so calling it has no effect.
        /// </summary>
        public void LoadPartialSchema()
        {
        }
    }
}
