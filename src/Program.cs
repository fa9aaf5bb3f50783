/*
 * Reads a '#'-separated list file, builds an .xls name from the first two fields of each line, and
 * opens that workbook if it exists in the given folder. For each worksheet it finds a cell
 * containing "tvar:", takes the text of the cell to its right, and prints three two-character
 * slices of the sheet name plus that text, '#'-joined, to standard output. Names of missing
 * workbooks are collected and written sorted to standard error at the end.
 */
using Aspose.Cells;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace utvarExtractor
{
    class Program
    {
        static void Main(string[] args)
        {
            // args[0] is the list file and args[1] the workbook folder; with fewer than two
            // arguments this throws before any work.
            string inputFilePath = args[0];
            string folder = args[1];
            // One Workbook is reused, and each Open loads the next file into it.
            Workbook book = new Workbook();
            List<string> NotFound = new List<string>();
            Console.OutputEncoding = Encoding.UTF8;
            using (StreamReader streamReader = new StreamReader(inputFilePath))
            {
                while (!streamReader.EndOfStream)
                {
                    string line = streamReader.ReadLine();
                    // Empty entries are dropped; a line with fewer than two non-empty parts
                    // is skipped.
                    string[] lineParts = line.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (lineParts.Length < 2) continue;
                    string p1 = lineParts[0];
                    string p2 = lineParts[1];
                    // For example, the line "12#34" gives "a1234__.xls".
                    string inputFileName = string.Format("a{0}{1}__.xls", p1, p2);
                    string inputFullPath = Path.Combine(folder, inputFileName);

                    if (File.Exists(inputFullPath))
                    {
                        book.Open(inputFullPath, FileFormatType.Excel97To2003);
                        foreach (Worksheet sheet in book.Worksheets)
                        {
                            string sheetName = sheet.Name;
                            Cell cell = sheet.Cells.FindStringContains("tvar:", null, true);
                            if (cell == null)
                            {
                                Console.Error.WriteLine("For {0} there is no name", sheetName);
                                continue;
                            }
                            string utvar = sheet.Cells[cell.Row, cell.Column + 1].StringValue;

                            // Skips the first character of the sheet name and needs at least
                            // seven, so "X010203" prints "01#02#03#" followed by the value;
                            // shorter names throw.
                            Console.WriteLine("{0}#{1}#{2}#{3}", sheetName.Substring(1, 2), sheetName.Substring(3, 2), sheetName.Substring(5, 2), utvar);
                        }


                    }
                    else
                    {
                        NotFound.Add(inputFileName);
                    }
                }
            }
            NotFound.Sort();
            // Names are separated by newlines, with no newline after the last.
            Console.Error.Write(string.Join(Environment.NewLine, NotFound.ToArray()));
        }
    }

}
