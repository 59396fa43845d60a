namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class FactorReportToExcel
    {
        /// <summary>
        /// Returns null for any type not listed, and the caller does not check for it.
        /// </summary>
        internal static BaseReportToExcel Create(TextReportTypes type)
        {
            switch (type)
            {
                case TextReportTypes.VarReportToExcel:
                    {
                        return new VarReportToExcel(); 
                    }
                case TextReportTypes.DataReportToExcel:
                    {
                        return new DataReportToExcel();
                    }
                case TextReportTypes.ISIRReportToExcel:
                    {
                        return new ISIRReportToExcel();
                    }
                case TextReportTypes.SpreadSheetReportToExcel:
                    {
                        return new SpreadSheetReportToExcel();
                    }
                default:
                    {
                        return null;
                    }
            }
        } 
    }
}
