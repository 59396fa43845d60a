/*
 * Selects the builder for param.Type through FactorReportToExcel and runs its Save.
 */
using System;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class TextReportExcel
    {
        public void SaveReportsToExcel(ReportToExcelParam param)
        {
            BaseReportToExcel excel = FactorReportToExcel.Create(param.Type);
            excel.Save(param);
        }
    }
}
