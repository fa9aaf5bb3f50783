/*
 * Runs utvarExtractor.dll as a child process on a list file and two generated .xls workbooks in a
 * temporary folder, then compares its stdout and stderr with fixed expected text.
 */
using System;
using System.Diagnostics;
using System.IO;
using NPOI.HSSF.UserModel;
using Xunit;

public class ProgramTests
{
    // Each sheet is "NAME" or "NAME=UNIT"; the label stands in B4, after a title in A1.
    static void Book(string path, params string[] sheets)
    {
        HSSFWorkbook book = new HSSFWorkbook();
        // Splitting on '=' gives one element for a plain name such as "Souhrn", so the check below
        // leaves that sheet with only its title and no label.
        foreach (string[] sheet in Array.ConvertAll(sheets, s => s.Split('=')))
        {
            var rows = book.CreateSheet(sheet[0]);
            rows.CreateRow(0).CreateCell(0).SetCellValue("Rozpočet 2026");
            if (sheet.Length < 2) continue;
            var row = rows.CreateRow(3);
            row.CreateCell(1).SetCellValue("Útvar:");
            // "4711" parses, so C4 becomes a numeric cell, and the expected "04#05#06#4711" line
            // checks that it prints without decimals.
            if (double.TryParse(sheet[1], out double number)) row.CreateCell(2).SetCellValue(number);
            else row.CreateCell(2).SetCellValue(sheet[1]);
        }
        using (FileStream stream = File.Create(path)) book.Write(stream);
    }

    [Fact]
    public void PrintsUnitOfEachSheetAndReportsTheRest()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        Book(Path.Combine(folder, "a0102__.xls"), "T010203=Odbor dopravy", "T040506=4711");
        Book(Path.Combine(folder, "a0304__.xls"), "Souhrn", "T070809=Odbor výstavby");
        string list = Path.Combine(folder, "list.txt");
        // Each entry "AA#BB" names workbook aAABB__.xls; the blank line should yield nothing,
        // while "99#9" and "0#5" name workbooks that are never created.
        File.WriteAllText(list, "01#02\n\n99#9\n03#04\n0#5\n");

        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "utvarExtractor.dll"));
        start.ArgumentList.Add(list);
        start.ArgumentList.Add(folder);
        using Process program = Process.Start(start);
        string error = program.StandardError.ReadToEnd();
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();

        // The final empty element comes from the newline after the last printed line.
        Assert.Equal(new[] { "01#02#03#Odbor dopravy", "04#05#06#4711", "07#08#09#Odbor výstavby", "" }, output.Split('\n'));
        Assert.Equal("For Souhrn there is no name\na05__.xls\na999__.xls", error);
        Directory.Delete(folder, true);
    }
}
