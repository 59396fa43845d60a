/*
 * Writes one row per measurement instead of one row per variable. Rows 0–4 are reserved for the
 * header, and row 5 holds the column titles followed by any trace names. Each measurement then
 * gets a row with part, date, variable, nominal, upper, lower and measured value, followed by its
 * trace values.
 */
using System.Collections.Generic;
using System.Linq;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class SpreadSheetReportToExcel : BaseReportToExcel
    {
        protected override List<List<string>> FillBody(ReportToExcelParam param)
        {
            if (param.VariableList != null && param.VariableList.Count != 0)
            {
                List<List<string>> tempList = new List<List<string>>();

                for (int i = 0; i < 5; i++)
                {
                    tempList.Add(new List<string>());
                }

                tempList.Add(new List<string>());

                tempList[5].Add("PART");
                tempList[5].Add("DATE, TIME");
                tempList[5].Add("VARIABLE");
                tempList[5].Add("NORMINAL");
                tempList[5].Add("UPPER");
                tempList[5].Add("LOWER");

                tempList[5].Add("MEASURED");

                // Trace names become extra column titles after MEASURED, in list order.
                foreach (string s1 in param.TraceNames)
                {
                    tempList[5].Add(s1);
                }
                // index points at the last row added, so the first measurement lands in row 6. For
                // example, two variables with 3 and 2 measurements fill rows 6–10.
                int index = 5;

                for (int i = 0; i < param.VariableList.Count; i++)
                {
                    for (int j = 0; j < param.VariableList[i].TransDataList.Count; j++)
                    {
                        index++;
                        tempList.Add(new List<string>());
                        tempList[index].Add(param.PartName);
                        tempList[index].Add(param.VariableList[i].TransDataList[j].MeasDate);
                        tempList[index].Add(param.VariableList[i].Feature_Variable_Name);
                        // Nominal and both tolerances repeat on every measurement row of the same
                        // variable.
                        tempList[index].Add(param.VariableList[i].Nominal.ToString("f" + param.DecimalNum.ToString()));
                        tempList[index].Add(param.VariableList[i].UpperTolerance.ToString("f" + param.DecimalNum.ToString()));
                        tempList[index].Add(param.VariableList[i].LowerTolerance.ToString("f" + param.DecimalNum.ToString()));
                        tempList[index].Add(param.VariableList[i].TransDataList[j].DataValue.ToString("f" + param.DecimalNum.ToString()));

                        for (int k = 0; k < param.VariableList[i].TransDataList[j].TraceData.Count; k++)
                        {
                            // Trace values go in the order the Values collection yields them. They
                            // line up under the trace name headers only when that order matches
                            // TraceNames.
                            tempList[index].Add(param.VariableList[i].TransDataList[j].TraceData.Values.ToList()[k]);
                        }
                    }
                }

                return tempList;
            }
            // With no variables the result is null, so Save writes nothing.
            return null;
        }
    }
}
