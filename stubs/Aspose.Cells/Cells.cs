// Stand-in for the Aspose.Cells library, which needs a paid licence:
// reads .xls (Excel 97-2003) files through NPOI, with only what Program.cs calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Aspose.Cells
{
    public enum FileFormatType { Excel97To2003 }

    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public void Open(string fileName, FileFormatType format)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                HSSFWorkbook book = new HSSFWorkbook(stream);
                Worksheets.Clear();
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    Worksheets.Add(new Worksheet(book.GetSheetAt(i)));
                }
            }
        }
    }

    public class Worksheet
    {
        internal Worksheet(ISheet sheet)
        {
            Name = sheet.SheetName;
            Cells = new Cells(sheet);
        }

        public string Name { get; }
        public Cells Cells { get; }
    }

    public class Cells
    {
        private readonly ISheet sheet;

        internal Cells(ISheet sheet) => this.sheet = sheet;

        public Cell this[int row, int column] => new Cell(sheet.GetRow(row)?.GetCell(column), row, column);

        /// <summary>
        /// previousCell and matchCase are ignored here, so the search always restarts at the first
        /// row and compares case-sensitively, unlike Aspose.Cells, which resumes after previousCell
        /// and honours matchCase.
        /// </summary>
        public Cell FindStringContains(string inputString, Cell previousCell, bool matchCase) =>
            sheet.Cast<IRow>().SelectMany(row => row.Cells)
                .Select(cell => new Cell(cell, cell.RowIndex, cell.ColumnIndex))
                .FirstOrDefault(cell => cell.StringValue.Contains(inputString));
    }

    public class Cell
    {
        private static readonly DataFormatter Formatter = new DataFormatter();

        internal Cell(ICell cell, int row, int column)
        {
            StringValue = Formatter.FormatCellValue(cell);
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
        public string StringValue { get; }
    }
}
