/*
 * Carries every input for one report run: the variables, output path, report and output kinds,
 * part name, trace names and decimal places. CreateParams fills it, and each report builder reads
 * from it without changing it.
 */
using System.Collections.Generic;
namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class ReportToExcelParam
    {
        private List<Variable> _variableList;
        private TextReportOptions _textReportOpt;
        private TextReportTypes _type;
        /// <summary>
        /// Only CSV and General lead to output from the base Save; the ISIR report writes its
        /// workbook whatever this holds.
        /// </summary>
        private ExcelOutputTypes _excelType;
        private string _fileName;

        /// <summary>
        /// When this is null or empty, the grid builders return null and no file is produced.
        /// </summary>
        public List<Variable> VariableList
        {
            get { return _variableList; }
            set { _variableList = value; }
        }

        public TextReportOptions TextReportOpt
        {
            get { return _textReportOpt; }
            set { _textReportOpt = value; }
        }

        public TextReportTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public ExcelOutputTypes ExcelType
        {
            get { return _excelType; }
            set { _excelType = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string _partName;

        /// <summary>
        /// Starts as an empty list, so readers can enumerate it without a null check unless the
        /// setter replaces it.
        /// </summary>
        public List<string> _traceNames = new List<string>();

        /// <summary>
        /// Used as the precision in an "f" format; with the default 3, a value of 10.5 is written
        /// as "10.500".
        /// </summary>
        private int _decimalNum = 3;

        public string PartName
        {
            get { return _partName; }
            set { _partName = value; }
        }

        public List<string> TraceNames
        {
            get
            {
                return _traceNames;
            }
            set
            {
                _traceNames = value;
            }
        }

        public int DecimalNum
        {
            get
            {
                return _decimalNum;
            }
            set
            {
                _decimalNum = value;
            }
        }
    }
}
