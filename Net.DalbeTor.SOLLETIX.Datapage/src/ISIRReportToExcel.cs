/*
 * Produces the ISIR report by filling a workbook template directly, instead of returning a grid.
 * The existing output file is deleted first. The template embedded in the assembly is copied to
 * the TEMP folder and opened with the output path. Variables are written 31 per sheet: name,
 * nominal, tolerances and up to five values. The temp copy is then deleted, and null is returned,
 * so the base Save writes nothing further.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;


namespace Net.DalbeTor.SOLLETIX.Datapage
{
    class ISIRReportToExcel : BaseReportToExcel
    {
        protected override void AddHeader(ReportToExcelParam param, List<List<string>> tempList)
        {
        }

        protected override List<List<string>> FillBody(ReportToExcelParam param)
        {
            // Clears any previous output before ExcelSerial creates the file at this path.
            if (File.Exists(param.FileName))
            {
                File.Delete(param.FileName);
            }


            // FileMode.Create overwrites a template copy left by an earlier run.
            string template = Environment.GetEnvironmentVariable("TEMP") + "\\isirTemplate.xls";
            using (FileStream w = new FileStream(template, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                Stream s = FileOperation.GetDictionaryEntryStream("ExcelTemplates/ISIR.xls",Assembly.GetExecutingAssembly());
                FileOperation.Pump(s, w);
                w.Close();
            }

            ExcelSerial excel = new ExcelSerial();
            excel.CreateFile(template, param.FileName);
            int sheetCount = excel.CreateSheets(param.VariableList.Count, 31, "ISIR");  //根据特征个数创建相应的sheet
            //excel中索引从1开始
            for (int s = 1; s < sheetCount + 1; s++)
            {
                excel.WriteCell(s, 4, 21, DateTime.Now.ToString());  //写入当天日期
                for (int i = 0; i < 31; i++)
                {
                    // On the last sheet the slots run out before 31 once every variable is placed.
                    if (i + (s - 1) * 31 >= param.VariableList.Count)
                    {
                        break;
                    }

                    Variable row = param.VariableList[i + (s - 1) * 31];

                    // The variable's slot offsets the second argument by 12, and the third
                    // argument picks the field: 2 for the name, 5 for the nominal, 6 for the upper
                    // tolerance, 7 for the lower tolerance, and 8–12 for the first five values.
                    excel.WriteCell(s, 12 + i, 2, row.Feature_Variable_Name);  //写入特征变量名称
                    double value = row.Nominal;
                    string str = value.ToString("f" + param.DecimalNum.ToString());
                    excel.WriteCell(s, 12 + i, 5, str);  //写入特征变量标称值


                    value = row.UpperTolerance;
                    str = value.ToString("f" + param.DecimalNum.ToString());
                    excel.WriteCell(s, 12 + i, 6, str);  //写入特征变量上公差


                    value = row.LowerTolerance;
                    str = value.ToString("f" + param.DecimalNum.ToString());
                    excel.WriteCell(s, 12 + i, 7, str);  //写入特征变量下公差

                    for (int j = 0; j < 5; j++)
                    {
                        // A variable with fewer than five values leaves the remaining value cells
                        // unwritten.
                        if (j >= row.TransDataList.Count)
                        {
                            break;
                        }

                        value = row.TransDataList[j].DataValue;
                        str = value.ToString("f" + param.DecimalNum.ToString());
                        excel.WriteCell(s, 12 + i, 8 + j, str);  //写入特征变量的前5个数据值
                    }

                }

            }

            excel.SaveSheets();
            excel.CloseExcel();

            // A failure to delete the temp copy is ignored, because the report has already been
            // saved and closed.
            if (File.Exists(template))
            {
                try
                {
                    File.Delete(template);
                }
                catch (Exception)
                {
                }
            }

            // Returning null makes the base Save skip AddHeader and both grid writers.
            return null;
        }
    }
}
