/*
 * Maps a TextReportTypes value to the builder that lays out that kind of report. Each call returns
 * a new instance.
 */
namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class FactorReportToExcel
    {
        internal static BaseReportToExcel Create(TextReportTypes type)
        {
            switch (type)
            {
                case TextReportTypes.VariableTxtReport:
                    {
                        return new VarReportToExcel(); 
                    }
                case TextReportTypes.DataTxtReport:
                    {
                        return new DataReportToExcel();
                    }
                case TextReportTypes.ISIRTxtReport:
                    {
                        return new ISIRReportToExcel();
                    }
                case TextReportTypes.SpreadsheetTxtReport:
                    {
                        return new SpreadSheetReportToExcel();
                    }
                // Any type not listed above yields null rather than a builder.
                default:
                    {
                        return null;
                    }
            }
        } 
    }
}
