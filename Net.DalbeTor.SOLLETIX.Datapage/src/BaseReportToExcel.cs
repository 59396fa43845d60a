/*
 * Builds a report as a grid of string rows and writes it to a CSV or Excel file. Save asks the
 * subclass for the body rows through FillBody, then lets AddHeader write title text into rows 0–3
 * of that same grid, and finally picks a writer from ExcelType. A null body means nothing is
 * written at all.
 */
using System.Collections.Generic;
namespace Net.DalbeTor.SOLLETIX.Datapage
{
    abstract class BaseReportToExcel
    {
        protected abstract List<List<string>> FillBody(ReportToExcelParam param);

        private ReportToExcelParam _param;

        /// <summary>
        /// Appends to rows 0–3 of the grid that FillBody returned, so FillBody must create at least
        /// four rows and leave them for the header; with fewer rows, the indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected virtual void AddHeader(ReportToExcelParam param, List<List<string>> tempList)
        {
            tempList[0].Add(" ");
            tempList[0].Add(" ");
            tempList[0].Add(" ");
            tempList[0].Add(" ");
            tempList[0].Add(" ");

            tempList[1].Add("Rentedor Variable Alias Report:" + System.DateTime.Now.ToString());

            tempList[2].Add("Part:");
            tempList[2].Add(param.PartName);
            tempList[3].Add(" ");
        }
        private void SaveToExcel(string fileName, List<List<string>> tempList)
        {
            ExcelSerial excelSerial = new ExcelSerial();
            excelSerial.CreateFile(fileName);
            excelSerial.ArrayToExcel(tempList);
        }

        private void SaveToCSV(string fileName, List<List<string>> tempList)
        {
            CSVSerial csvSerial = new CSVSerial();
            csvSerial.CreateFile(fileName);
            csvSerial.ArrayToCSV(tempList);
        }

        public void Save(ReportToExcelParam param)
        {
            _param = param;

            List<List<string>> tempList = FillBody(param);

            if (tempList != null)
            {
                AddHeader(param, tempList);

                // Only CSV and General produce a file; any other ExcelType value returns without
                // writing anything.
                if (param.ExcelType == ExcelOutputTypes.CSV)
                {
                    SaveToCSV(param.FileName , tempList);
                }
                else if (param.ExcelType == ExcelOutputTypes.General)
                {
                    SaveToExcel(param.FileName , tempList);
                }
            }
        }
    }
}
