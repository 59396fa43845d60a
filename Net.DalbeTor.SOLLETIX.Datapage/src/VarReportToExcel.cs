/*
 * Lists each variable's specification limits, one row per variable. Rows 0–3 are left for the
 * header. Row 4 holds the column titles, and each later row holds a variable name with its lower
 * spec, upper spec and nominal, formatted to DecimalNum places.
 */
using System.Collections.Generic;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class VarReportToExcel : BaseReportToExcel
    {
        protected override List<List<string>> FillBody(ReportToExcelParam param)
        {
            if (param.VariableList != null && param.VariableList.Count != 0)
            {
                List<List<string>> tempList = new List<List<string>>();

                for (int i = 0; i < 4; i++)
                {
                    tempList.Add(new List<string>());
                }

                // Unlike the data report, there is no blank separator row, so the titles sit
                // directly under header row 3.
                tempList.Add(new List<string>());

                tempList[4].Add(" ");

                tempList[4].Add("Lower Spec");
                tempList[4].Add("Upper Spec");
                tempList[4].Add("Nominal");
                tempList[4].Add("Alias");

                for (int i = 0; i < param.VariableList.Count; i++)
                {
                    tempList.Add(new List<string>());

                    // Variable i owns row 5+i; for example, the first variable goes in row 5.
                    tempList[5 + i].Add(param.VariableList[i].Feature_Variable_Name);

                    string val;
                    // The spec columns take LSL and USL, not the tolerance fields that the ISIR
                    // and spreadsheet reports use.
                    val = param.VariableList[i].LSL.ToString("f" + param.DecimalNum.ToString());
                    tempList[5 + i].Add(val);

                    val = param.VariableList[i].USL.ToString("f" + param.DecimalNum.ToString());
                    tempList[5 + i].Add(val);

                    val = param.VariableList[i].Nominal.ToString("f" + param.DecimalNum.ToString());
                    tempList[5 + i].Add(val);
                }

                return tempList;
            }
            // With no variables the result is null, so Save writes nothing.
            return null;
        }
    }
}
