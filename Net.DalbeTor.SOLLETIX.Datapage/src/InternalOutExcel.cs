/*
 * Console entry point. It turns five positional arguments into a ReportToExcelParam and hands that
 * to TextReportExcel, which picks and runs the matching report builder.
 */
using System;
using System.Collections.Generic;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class InternalOutExcel
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Starting...");

            TextReportOptions TextReportOption = new TextReportOptions();
            ReportToExcelParam param = CreateParams(args, TextReportOption);

            TextReportExcel textReportExcel = new TextReportExcel();
            Console.WriteLine("Processing...");

            textReportExcel.SaveReportsToExcel(param);

            Console.WriteLine("Finishing...");
        }

        /// <summary>
        /// The arguments are, in order: input XML path, output path, report type as an integer,
        /// output type as an integer, and decimal places. Fewer than five arguments throw
        /// IndexOutOfRangeException, and non-numeric values throw FormatException. An undefined
        /// integer still casts to the enum.
        /// </summary>
        private static ReportToExcelParam CreateParams(string[] args, TextReportOptions TextReportOption)
        {
            string inXmlFile = args[0];
            string outFile = args[1];
            TextReportTypes type = (TextReportTypes)Int32.Parse(args[2]);
            ExcelOutputTypes exceltype = (ExcelOutputTypes)Int32.Parse(args[3]);
            int decimalNum = Int32.Parse(args[4]);

            ReportToExcelParam param = new ReportToExcelParam();
            param.FileName = outFile;
            // TraceNames is emptied and the same list is handed to XMLParser.GetVariables. The
            // spreadsheet report later reads this list for its extra header columns.
            param.TraceNames.Clear();
            param.VariableList = XMLParser.GetVariables(inXmlFile, param.TraceNames);
            param.TextReportOpt = TextReportOption;
            param.Type = type;
            param.ExcelType = exceltype;
            param.PartName = XMLParser.GetPartName(inXmlFile);
            param.DecimalNum = decimalNum;
            return param;
        }
    }
}
