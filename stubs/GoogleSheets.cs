// Stand-in for Google.Apis.Sheets.v4, which no registry here serves and whose servers can't be
// reached. It serves spreadsheets from the folder named by GOOGLE_SHEETS_DIR: a subfolder per
// spreadsheet ID, a CSV file per tab named by the tab's title, tabs in file name order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Google;
using Google.Apis.Services;
using Google.Apis.Sheets.v4.Data;

namespace Google.Apis.Sheets.v4
{
    public class SheetsService
    {
        /// <summary>
        /// The initializer is ignored in this stub, so no API key or application name is used; the
        /// Google client sends them with each request it makes.
        /// </summary>
        public SheetsService(BaseClientService.Initializer initializer)
        {
        }

        public SpreadsheetsResource Spreadsheets { get; } = new SpreadsheetsResource();
    }

    public class SpreadsheetsResource
    {
        public ValuesResource Values { get; } = new ValuesResource();

        public Request<Spreadsheet> Get(string spreadsheetId)
        {
            return new Request<Spreadsheet>(() => new Spreadsheet
            {
                Sheets = Directory.GetFiles(Folder(spreadsheetId), "*.csv").OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => new Sheet { Properties = new SheetProperties { Title = Path.GetFileNameWithoutExtension(f) } }).ToList()
            });
        }

        internal static string Folder(string spreadsheetId)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("GOOGLE_SHEETS_DIR") ?? ".", spreadsheetId);
            if (!Directory.Exists(folder))
                throw new GoogleApiException("sheets", "Requested entity was not found: spreadsheet " + spreadsheetId);
            return folder;
        }

        public class ValuesResource
        {
            /// <summary>Reads a range such as "Tab!A3:H": rows from 3 down, columns A to H.</summary>
            public Request<ValueRange> Get(string spreadsheetId, string range)
            {
                return new Request<ValueRange>(() =>
                {
                    // Only the "Tab!A1:B2" form is read here, whereas the Google API also takes a
                    // bare tab name, a single cell or a quoted tab name such as "'My Tab'!A1",
                    // none of which this stub handles.
                    int bang = range.LastIndexOf('!');
                    string file = Path.Combine(Folder(spreadsheetId), range.Substring(0, bang) + ".csv");
                    if (!File.Exists(file))
                        throw new GoogleApiException("sheets", "Unable to parse range: " + range);
                    string[] ends = range.Substring(bang + 1).Split(':');
                    int firstRow, lastRow, firstCol, lastCol;
                    Cell(ends[0], out firstCol, out firstRow);
                    Cell(ends[1], out lastCol, out lastRow);

                    var values = new List<IList<object>>();
                    string[] lines = File.ReadAllLines(file);
                    for (int i = Math.Max(firstRow, 1) - 1; i < lines.Length && (lastRow == 0 || i < lastRow); i++)
                    {
                        List<string> cells = SplitCsv(lines[i]).Skip(firstCol - 1).Take(lastCol - firstCol + 1).ToList();
                        while (cells.Count > 0 && cells[cells.Count - 1].Length == 0)
                            cells.RemoveAt(cells.Count - 1);
                        values.Add(cells.Cast<object>().ToList());
                    }
                    while (values.Count > 0 && values[values.Count - 1].Count == 0)
                        values.RemoveAt(values.Count - 1);
                    return new ValueRange { Values = values.Count > 0 ? values : null };
                });
            }

            // "AB12" gives column 28 and row 12; a missing row number gives 0.
            private static void Cell(string a1, out int column, out int row)
            {
                column = 0;
                int i = 0;
                for (; i < a1.Length && char.IsLetter(a1[i]); i++)
                    column = column * 26 + char.ToUpperInvariant(a1[i]) - 'A' + 1;
                row = i < a1.Length ? int.Parse(a1.Substring(i)) : 0;
            }

            private static IEnumerable<string> SplitCsv(string line)
            {
                var cell = new StringBuilder();
                bool quoted = false;
                for (int i = 0; i < line.Length; i++)
                {
                    char c = line[i];
                    if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                        cell.Append(line[++i]);
                    else if (c == '"')
                        quoted = !quoted;
                    else if (c == ',' && !quoted)
                    {
                        yield return cell.ToString();
                        cell.Clear();
                    }
                    else
                        cell.Append(c);
                }
                yield return cell.ToString();
            }
        }
    }

    public class Request<T>
    {
        private readonly Func<T> execute;

        internal Request(Func<T> execute)
        {
            this.execute = execute;
        }

        public T Execute()
        {
            return execute();
        }
    }
}

namespace Google.Apis.Sheets.v4.Data
{
    public class Spreadsheet
    {
        public IList<Sheet> Sheets { get; set; }
    }

    public class Sheet
    {
        public SheetProperties Properties { get; set; }
    }

    public class SheetProperties
    {
        public string Title { get; set; }
    }

    public class ValueRange
    {
        public IList<IList<object>> Values { get; set; }
    }
}
