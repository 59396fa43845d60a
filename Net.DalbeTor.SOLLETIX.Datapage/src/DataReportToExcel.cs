/*
 * Lays out measurement data with one row per variable and one column per measurement. Rows 0–4 are
 * left empty for the header, and row 5 holds a blank cell followed by the measurement dates. Each
 * following row holds a variable name and its values, formatted to DecimalNum places.
 */
using System.Collections.Generic;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class DataReportToExcel : BaseReportToExcel
    {
        protected override List<List<string>> FillBody(ReportToExcelParam param)
        {
            if (param.VariableList != null && param.VariableList.Count != 0)
            {
                List<List<string>> tempList = new List<List<string>>();


                // Rows 0–3 are filled later by the base AddHeader, and row 4 stays a blank
                // separator before the date row.
                for (int i = 0; i < 5; i++)
                {
                    tempList.Add(new List<string>());
                }

                tempList.Add(new List<string>());

                tempList[5].Add(" ");

                // The date columns come only from the first variable's TransDataList. Another
                // variable's values sit under these dates by position, not by date.
                for (int j = 0; j < param.VariableList[0].TransDataList.Count; j++)
                {
                    tempList[5].Add(param.VariableList[0].TransDataList[j].MeasDate);
                }

                for (int i = 0; i < param.VariableList.Count; i++)
                {
                    tempList.Add(new List<string>());

                    // Variable i owns row 6+i; for example, the third variable (i = 2) goes in row
                    // 8, with its name in the first cell.
                    tempList[6 + i].Add(param.VariableList[i].Feature_Variable_Name);


                    for (int j = 0; j < param.VariableList[i].TransDataList.Count; j++)
                    {
                        double val = 0;
                        // Unless IsOutputDev is set, the raw value is written; otherwise the
                        // deviation from nominal is written. For example, a value of 10.02 with a
                        // nominal of 10 gives "0.020" at 3 decimals.
                        if (!param.TextReportOpt.IsOutputDev)
                        {
                            val = param.VariableList[i].TransDataList[j].DataValue;
                        }
                        else
                        {
                            val = param.VariableList[i].TransDataList[j].DataValue - param.VariableList[i].Nominal;
                        }
                        // "f" plus DecimalNum builds a fixed-point format; for example, DecimalNum
                        // 3 gives "f3". The decimal separator follows the current culture.
                        string dataVal = val.ToString("f" + param.DecimalNum.ToString());
                        tempList[6 + i].Add(dataVal);
                    }
                }

                return tempList;
            }
            // With no variables the result is null, so Save writes neither a header nor a file.
            return null;
        }
    }
}
