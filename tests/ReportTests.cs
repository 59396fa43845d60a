/*
 * Tests the text reports saved as CSV or as XML spreadsheet workbooks, all built from
 * SampleReportData.xml. Params builds the report options, Save deletes the old file, writes the
 * report and reads it back as lines, and ExcelRows turns a workbook sheet into the same 0-based
 * list of comma-joined rows. Both formats can then be compared by index. One fact removes the
 * spreadsheet application's registry key and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Net.DalbeTor.SOLLETIX.Datapage;
using Xunit;

public class ReportTests
{
    /// <summary>
    /// This is the XML spreadsheet namespace used for Worksheet, Table, Row, Cell and Data
    /// elements.
    /// </summary>
    static readonly XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";

    static ReportToExcelParam Params(TextReportTypes type, ExcelOutputTypes format, int decimals)
    {
        string input = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleReportData.xml");
        ReportToExcelParam param = new ReportToExcelParam();
        // The name includes the type and format, so each combination writes its own file. Only the
        // ISIR report gets ".xls".
        param.FileName = Path.Combine(Path.GetTempPath(), "report-" + type + "-" + format + (type == TextReportTypes.ISIRTxtReport ? ".xls" : ".out"));
        param.VariableList = XMLParser.GetVariables(input, param.TraceNames);
        param.TextReportOpt = new TextReportOptions();
        param.Type = type;
        param.ExcelType = format;
        param.PartName = XMLParser.GetPartName(input);
        // DecimalNum sets the decimals written, e.g. 3 gives 10.000 and 1 gives 25.0.
        param.DecimalNum = decimals;
        return param;
    }

    static List<string> Save(ReportToExcelParam param)
    {
        // The old file is deleted first, so the check never reads output from an earlier run.
        if (File.Exists(param.FileName))
        {
            File.Delete(param.FileName);
        }
        new TextReportExcel().SaveReportsToExcel(param);
        // Splitting on '\n' gives 0-based lines, so rows[1] is the second line.
        return param.ExcelType == ExcelOutputTypes.CSV ? File.ReadAllText(param.FileName).Split('\n').ToList() : ExcelRows(param.FileName, 1);
    }

    /// <summary>
    /// The rows of one sheet of a saved workbook, as comma-joined text, keyed by row number.
    /// </summary>
    static List<string> ExcelRows(string file, int sheet)
    {
        // The sheet number is 1-based, so ElementAt gets sheet - 1.
        XElement table = XElement.Load(file, LoadOptions.PreserveWhitespace).Elements(ss + "Worksheet").ElementAt(sheet - 1).Element(ss + "Table");
        // Each Row needs an ss:Index attribute, because the int cast throws without one. A cell
        // with no Data element joins as an empty item.
        var rows = table.Elements(ss + "Row").ToDictionary(r => (int)r.Attribute(ss + "Index"),
            r => string.Join(",", r.Elements(ss + "Cell").Select(c => (string)c.Element(ss + "Data"))));
        // Rows that were not written become empty strings, so list index i holds row i+1. For
        // example, rows indexed 1, 2 and 5 give ["r1","r2","","","r5"].
        return Enumerable.Range(1, rows.Keys.Max()).Select(i => rows.ContainsKey(i) ? rows[i] : "").ToList();
    }

    [Fact]
    public void VariableReportListsLimitsAndNominals()
    {
        // Both formats give the same rows at the same indexes here.
        foreach (ExcelOutputTypes format in new[] { ExcelOutputTypes.CSV, ExcelOutputTypes.General })
        {
            List<string> rows = Save(Params(TextReportTypes.VariableTxtReport, format, 3));
            Assert.StartsWith("Rentedor Variable Alias Report:", rows[1]);
            Assert.Equal("Part:,BRACKET", rows[2]);
            Assert.Equal(" ,Lower Spec,Upper Spec,Nominal,Alias", rows[4]);
            Assert.Equal("CIR1_X,9.950,10.050,10.000", rows[5]);
            Assert.Equal("DIST1,24.900,25.100,25.000", rows[7]);
        }
    }

    [Fact]
    public void DataReportWritesDeviationsOrRawValues()
    {
        ReportToExcelParam param = Params(TextReportTypes.DataTxtReport, ExcelOutputTypes.General, 2);
        List<string> rows = Save(param);
        Assert.Equal(" ,D2026-12-01_08.00,D2026-12-01_12.00,D2026-12-02_08.00", rows[5]);
        Assert.Equal("CIR1_X,10.01,9.99,10.00", rows[6]);

        param.TextReportOpt.IsOutputDev = true;
        param.ExcelType = ExcelOutputTypes.CSV;
        rows = Save(param);
        // The empty row 4 of the body writes no line in CSV.
        Assert.Equal("CIR1_X,0.01,-0.01,0.00", rows[5]);
    }

    [Fact]
    public void WithoutExcelInTheRegistryTheCheckAnswersNotInstalled()
    {
        const string installRoot = @"SOFTWARE\Microsoft\Office\12.0\Excel\InstallRoot";
        // The key has to exist before the test, because OpenSubKey returns null when it is
        // missing.
        object path = Registry.LocalMachine.OpenSubKey(installRoot).GetValue("Path");
        Registry.LocalMachine.DeleteSubKeyTree(installRoot);
        try
        {
            string version;
            Assert.False(ExcelChecker.IsInstall(out version));
        }
        finally
        {
            // The key and its Path value are recreated even if the check fails, so later tests
            // still find them.
            Registry.LocalMachine.CreateSubKey(installRoot).SetValue("Path", path);
        }
    }

    [Fact]
    public void SpreadsheetReportWritesOneRowPerReadingWithTraceColumns()
    {
        List<string> rows = Save(Params(TextReportTypes.SpreadsheetTxtReport, ExcelOutputTypes.CSV, 3));
        // "DATE, TIME" holds a comma, so CSV quotes it.
        Assert.Equal("PART,\"DATE, TIME\",VARIABLE,NORMINAL,UPPER,LOWER,MEASURED,OPERATOR,SHIFT", rows[4]);
        // The tolerances are written relative to the nominal, as 0.050 and -0.050, with three
        // decimals.
        Assert.Equal("BRACKET,D2026-12-01_12.00,CIR1_X,10.000,0.050,-0.050,9.991,Jones,2", rows[6]);
        Assert.Equal(14, rows.Count(r => r.Length > 0));

        rows = Save(Params(TextReportTypes.SpreadsheetTxtReport, ExcelOutputTypes.General, 1));
        // The workbook has no quoting and puts the header one row lower than the CSV, at index 5
        // instead of 4.
        Assert.Equal("PART,DATE, TIME,VARIABLE,NORMINAL,UPPER,LOWER,MEASURED,OPERATOR,SHIFT", rows[5]);
        Assert.Equal("BRACKET,D2026-12-02_08.00,DIST1,25.0,0.1,-0.1,25.1,Smith,1", rows[14]);
    }

    [Fact]
    public void IsirReportFillsTheTemplateThirtyOneFeaturesASheet()
    {
        ReportToExcelParam param = Params(TextReportTypes.ISIRTxtReport, ExcelOutputTypes.General, 2);
        Variable first = param.VariableList[0];
        // Forty variables are built. F1 gets seven copies of one reading, and the others share the
        // three readings of the first sample variable.
        param.VariableList = Enumerable.Range(1, 40).Select(i => new Variable
        {
            Feature_Variable_Name = "F" + i,
            Nominal = i,
            UpperTolerance = 0.1,
            LowerTolerance = -0.1,
            TransDataList = i == 1 ? Enumerable.Repeat(first.TransDataList[0], 7).ToList() : first.TransDataList,
        }).ToList();
        new TextReportExcel().SaveReportsToExcel(param);

        // With 31 features per sheet, 40 features take two sheets: 31 on the first and 9 on the
        // second.
        Assert.Equal(2, XElement.Load(param.FileName).Elements(ss + "Worksheet").Count());
        List<string> sheet1 = ExcelRows(param.FileName, 1);
        Assert.Equal("Feature,Nominal,Upper Tolerance,Lower Tolerance,Reading 1,Reading 2,Reading 3,Reading 4,Reading 5", sheet1[10]);
        // Only the first five readings are written.
        Assert.Equal("F1,1.00,0.10,-0.10,10.01,10.01,10.01,10.01,10.01", sheet1[11]);
        // Features start at index 11, after the header at index 10, so F31 lands at 11 + 30 = 41.
        Assert.Equal("F31,31.00,0.10,-0.10,10.01,9.99,10.00", sheet1[41]);
        List<string> sheet2 = ExcelRows(param.FileName, 2);
        Assert.Equal("F32,32.00,0.10,-0.10,10.01,9.99,10.00", sheet2[11]);
        // F32 to F40 start again at index 11, so F40 is at 11 + 8 = 19, and 20 rows make the last
        // row index 19.
        Assert.Equal("F40,40.00,0.10,-0.10,10.01,9.99,10.00", sheet2[19]);
        Assert.Equal(20, sheet2.Count);
    }

    [Fact]
    public void EmptyVariableListWritesNoFile()
    {
        ReportToExcelParam param = Params(TextReportTypes.DataTxtReport, ExcelOutputTypes.CSV, 3);
        param.VariableList = new List<Variable>();
        // File.Delete does not throw when the file is missing, so this only makes sure no earlier
        // output remains.
        File.Delete(param.FileName);
        new TextReportExcel().SaveReportsToExcel(param);
        Assert.False(File.Exists(param.FileName));
    }
}
