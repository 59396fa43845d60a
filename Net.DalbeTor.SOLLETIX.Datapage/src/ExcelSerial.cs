/*
 * Writes string tables into Excel workbooks by driving an Excel process over COM. In one path,
 * CreateFile(file) makes an empty file, then ArrayToExcel opens it, fills the first sheet, saves
 * and closes Excel. In the other, CreateFile(template, output) stores both paths, CreateSheets
 * opens the template and clones its first sheet, WriteCell fills cells, SaveSheets writes the
 * output file and CloseExcel releases everything. Both paths record the time around starting Excel
 * so that CloseExcel can kill the Excel process started in that window. Either CreateFile returns
 * without setting a path when the registry shows no supported Excel install.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Office.Interop.Excel;

using System.Reflection;
using Microsoft.Win32;
using System.Threading;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public enum ExcelOutputTypes
    {
        General,/*通用*/
        CSV,/*CSV (逗号分隔)*/
    }

    public class ExcelSerial
    {
        /// <summary>
        /// 缺失的Agrv
        /// </summary>
        private Object missing = Missing.Value;
        private Microsoft.Office.Interop.Excel.Application ExcelRS;//当前excel应用程序
        private Workbook RSbook;//创建一个工作簿
        private Worksheet RSsheet;//创建一张表
        /// <summary>
        /// beforeTime and afterTime bracket the creation of the Excel application; CloseExcel kills
        /// only EXCEL processes whose start time falls strictly between them.
        /// </summary>
        private DateTime beforeTime;
        private DateTime afterTime;
        /// <summary>
        /// Target of SaveSheets and the workbook that ArrayToExcel opens; ArrayToExcel returns
        /// false while it is null.
        /// </summary>
        private String outputFile;
        /// <summary>
        /// Workbook opened by CreateSheets; only the two-argument CreateFile sets it.
        /// </summary>
        private String templetFile;

        /// <summary>
        /// 创建一个文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public void CreateFile(String file)
        {
            String version;
            // When the check fails, nothing is created and outputFile keeps any earlier value.
            if (!ExcelChecker.IsInstall(out version))
            {
                MessageBox.Show("You do not install Excel yet!");
                return;
            }

            //强制为覆盖创建
            if (File.Exists(file))
            { File.Delete(file); }

            // FileMode.CreateNew needs the path to be absent, which the delete above provides; the
            // file is closed empty and only its path is kept.
            FileStream fs = new FileStream(file, FileMode.CreateNew, FileAccess.ReadWrite);
            fs.Close();
            outputFile = file;
        }

        /// <summary>
        /// 创建一个文件
        /// </summary>
        /// <param name="templateFile">模板文件</param>
        /// <param name="file">目标文件</param>
        /// <returns></returns>
        public void CreateFile(String templateFile, String outputFile)
        {
            String version;
            if (!ExcelChecker.IsInstall(out version))
            {
                MessageBox.Show("You do not install Office yet!");
                return;
            }
            // Unlike the single-path overload, no file is touched here; the template is opened
            // later by CreateSheets.
            this.outputFile = outputFile;
            this.templetFile = templateFile;
        }

        /// <summary>
        /// Ceiling division of rowCount by rows: 250 rows at 100 per sheet leaves remainder 50 and
        /// gives 2 + 1 = 3, while 200 rows gives 2. A rows value of 0 throws DivideByZeroException.
        /// </summary>
        private int GetSheetCount(int rowCount, int rows)
        {
            int remainder = rowCount % rows;

            if (remainder == 0)
            {
                return rowCount / rows;
            }
            else
            {
                return Convert.ToInt32(rowCount / rows) + 1;
            }
        }

        /// <summary>
        /// 创建一个新的Excel表格
        /// </summary>
        /// <returns></returns>
        public int CreateSheets(int totalRows, int rowsPerSheet, string sheetPrefixName)
        {
            int retCode;

            // Any exception inside, including one from the sheet count, shows a message, closes
            // Excel and returns int.MaxValue, so callers must treat that value as failure.
            try
            {
                int copyTimes = GetSheetCount(totalRows, rowsPerSheet);

                // A null or blank prefix becomes " Sheet ", which gives names such as " Sheet  _
                // 1".
                if (sheetPrefixName == null || sheetPrefixName.Trim() == "")
                {
                    sheetPrefixName = " Sheet ";
                }

                // This start is what CloseExcel later finds by its start time and kills.
                beforeTime = DateTime.Now;
                ExcelRS = new ApplicationClass();
                ExcelRS.Visible = true;
                afterTime = DateTime.Now;

                RSbook = ExcelRS.Workbooks.Open(templetFile, missing, missing, missing,
                                              missing, missing, missing, missing,
                                              missing, missing, missing, missing,
                                              missing, missing, missing);
                // Sheet 1 is renamed before the loop; with a count of 0 or 1 the loop is skipped
                // and only this sheet exists.
                RSsheet = (Worksheet)RSbook.Sheets.get_Item(1);
                RSsheet.Name = sheetPrefixName + " _ " + "1";

                // Each pass copies sheet j after itself and renames the copy now at index j + 1, so
                // the numbering grows with the index.
                for (int j = 1; j < copyTimes; j++)
                {
                    ((Worksheet)RSbook.Worksheets.get_Item(j)).Copy(missing, RSbook.Worksheets[j]);
                    ((Worksheet)RSbook.Worksheets.get_Item(j + 1)).Name = sheetPrefixName + " _ " + (j + 1).ToString();
                }
                // Returns the sheet count, for example 3 for 250 rows at 100 per sheet.
                retCode = copyTimes;
            }
            catch (Exception)
            {
                MessageBox.Show("Please setup office 2003 first!");
                CloseExcel();
                retCode = int.MaxValue;
            }
            return retCode;
        }

        /// <summary>
        /// 为制定单元格赋值
        /// </summary>
        /// <param name="sheetIndex">必须是从1开始</param>
        /// <param name="rowIndex"></param>
        /// <param name="columnIndex"></param>
        /// <param name="cellValue"></param>
        public void WriteCell(Int32 sheetIndex, Int32 rowIndex, Int32 columnIndex, String cellValue)
        {
            // Needs CreateSheets to have opened RSbook; sheet, row and column indices are all
            // 1-based.
            Worksheet sheet = (Worksheet)RSbook.Worksheets.get_Item(sheetIndex);
            sheet.Cells[rowIndex, columnIndex] = cellValue;
        }

        /// <summary>
        /// 保存所有的sheet，此函数需要在WriteCell的方法调用之后调用
        /// </summary>
        public void SaveSheets()
        {
            // Saves under outputFile with exclusive access; Excel stays open until CloseExcel is
            // called.
            ExcelRS.ActiveWorkbook.SaveAs(outputFile, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlSaveAsAccessMode.xlExclusive, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
        }

        /// <summary>
        /// 关闭，并销毁Excel
        /// </summary>
        public Boolean CloseExcel()
        {
            //声明process
            System.Diagnostics.Process[] myProcesses;
            DateTime dtStart;
            try
            {
                // Any failure in this sequence, including fields that are still null, skips the
                // remaining steps and returns false; the process cleanup in finally runs either
                // way.
                RSbook.Close(null, null, null);//关闭工作簿

                ExcelRS.Workbooks.Close();
                ExcelRS.Application.Quit();
                ExcelRS.Quit();
                ExcelRS.DisplayAlerts = false;
                ExcelRS.Visible = true;
                // Releasing the sheet, book and application wrappers and clearing the fields lets
                // the collections in GcCollect drop the remaining COM references.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(RSsheet);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(RSbook);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(ExcelRS);//关闭excel进程


                RSsheet = null;
                RSbook = null;
                ExcelRS = null;
                GcCollect();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Matching on name and start time leaves running any Excel started outside the
                // beforeTime to afterTime window.
                myProcesses = System.Diagnostics.Process.GetProcessesByName("EXCEL"); //得到所有打开的进程 
                foreach (System.Diagnostics.Process myProcess in myProcesses)
                {
                    dtStart = myProcess.StartTime;
                    // 比较启动时间 
                    if (dtStart > beforeTime && dtStart < afterTime)
                    {
                        myProcess.Kill();
                    }
                }
            }
        }

        /// <summary>
        /// 将二维数组转换为Excel数据集
        /// </summary>
        /// <param name="sourceList"></param>
        public Boolean ArrayToExcel(List<List<String>> sourceList)
        {
            bool returnCode = false;

            // Without a prior CreateFile there is no path to open, so the method returns false
            // before starting Excel.
            if (outputFile == null) return returnCode;

            if (ExcelRS != null)
            {
                ExcelRS = null;
            }

            beforeTime = DateTime.Now;
            ExcelRS = new ApplicationClass();
            ExcelRS.Visible = false;
            afterTime = DateTime.Now;

            // Opens outputFile writable (ReadOnly false), with IgnoreReadOnlyRecommended true and
            // Notify false; only the first sheet is filled.
            RSbook = ExcelRS.Workbooks.Open(outputFile, missing, false, missing,
                                          missing, missing, true, missing,
                                          missing, missing, false, missing,
                                          missing, missing, missing);
            RSsheet = (Worksheet)RSbook.Sheets.get_Item(1);
            RSsheet.Activate();
            // m and k are passed by reference so SetData's progress survives an exception: if row
            // 5 fails, the retry after 20 seconds resumes at row 5, not at row 1.
            int m = 1;
            int k = 1;
            try
            {
                SetData(ref m, ref sourceList, ref k);
            }
            catch (Exception)
            {
                Thread.Sleep(20000);
                // A second failure is not caught and propagates to the caller.
                SetData(ref m, ref sourceList, ref k);
            }
            RSbook.Save();
            // The result reports only whether CloseExcel succeeded; the data was already written
            // and saved.
            returnCode = CloseExcel();
            return returnCode;
        }

        /// <summary>
        /// Copies list rows to sheet rows starting at row m: item [m-1][k-1] goes to cell (m, k),
        /// so a 2 x 3 list fills A1:C2. Rows may differ in length, and k restarts at 1 on every
        /// row, including a resumed one.
        /// </summary>
        private void SetData(ref int m, ref List<List<string>> sourceList, ref int k)
        {
            while (m < sourceList.Count + 1)
            {
                for (k = 1; k < sourceList[m - 1].Count + 1; k++)
                {
                    RSsheet.Cells[m, k] = sourceList[m - 1][k - 1];
                }
                m++;
            }
        }

        /// <summary>
        /// Runs a collection and waits for finalizers twice, so objects freed by finalizers in the
        /// first round are collected in the second.
        /// </summary>
        private void GcCollect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// Detects Excel by reading Office install keys under HKEY_LOCAL_MACHINE.
    /// </summary>
    class ExcelChecker
    {
        /// <summary>
        /// 检查是否已经安装Excel
        /// </summary>
        /// <param name="Version">运行的Excel版本</param>
        /// <returns></returns>
        public static Boolean IsInstall(out String Version)
        {
            Boolean returnCode = false;
            String path = "";
            String version = "";
            Version = "";
            GetExcelPath(out path, out version);
            // Returns true only when both a version label and an install path were found;
            // otherwise Version stays empty.
            if (!String.IsNullOrEmpty(version) && !String.IsNullOrEmpty(path))
            {
                returnCode = true;
                Version = version;
            }
            return returnCode;
        }

        /// <summary>
        /// 获取Excel的安装路径和版本
        /// </summary>
        /// <param name="Path">Excel的安装路径</param>
        /// <param name="Version">Excel的安装版本</param>
        public static void GetExcelPath(out String Path, out String Version)
        {
            // Probes the Office 8.0, 9.0, 10.0, 11.0 and 12.0 InstallRoot keys in that order and
            // stops at the first one that opens; no other versions are checked.
            String path = "";
            String version = "";
            String valueName = "Path";
            Object resultValue = null;
            RegistryValueKind rvKind;

            RegistryKey regRoot = null;
            RegistryKey regMicrosoft = null;

            try
            {
                regRoot = Registry.LocalMachine;
                if (regMicrosoft == null) 
                {
                    regMicrosoft = regRoot.OpenSubKey(@"SOFTWARE\Microsoft\Office\8.0\Excel\InstallRoot", false);
                    version = "Excel97";
                    // The 8.0 key is read through the OfficeBin value name, and the later keys
                    // through Path.
                    valueName = "OfficeBin";
                }
                // Each later probe runs only while no key has opened and overwrites version and
                // valueName, so version ends as "Excel2007" even when no key exists; only path
                // shows whether a key was found.
                if (regMicrosoft == null)
                {
                    regMicrosoft = regRoot.OpenSubKey(@"SOFTWARE\Microsoft\Office\9.0\Excel\InstallRoot", false);
                    version = "Excel2000";
                    valueName = "Path";
                }
                if (regMicrosoft == null)
                {
                    regMicrosoft = regRoot.OpenSubKey(@"SOFTWARE\Microsoft\Office\10.0\Excel\InstallRoot", false);
                    version = "ExcelXP";
                    valueName = "Path";
                }
                if (regMicrosoft == null)
                {
                    regMicrosoft = regRoot.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\Excel\InstallRoot", false);
                    version = "Excel2003";
                    valueName = "Path";
                }
                if (regMicrosoft == null)
                {
                    regMicrosoft = regRoot.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Excel\InstallRoot", false);
                    version = "Excel2007";
                    valueName = "Path";
                }
                // Path stays empty when no key was found or the value is not a plain string, so
                // IsInstall then returns false.
                if (regMicrosoft != null)
                {
                    resultValue = regMicrosoft.GetValue(valueName);
                    rvKind = regMicrosoft.GetValueKind(valueName);
                    if (rvKind == RegistryValueKind.String)
                    {
                        path = resultValue.ToString();
                    }
                }
            }
            catch (System.Security.SecurityException ex)
            {
                // Registry errors are rethrown wrapped, so IsInstall and both CreateFile overloads
                // propagate them instead of returning false.
                throw new System.Security.SecurityException("You have no right to read registry", ex);
            }
            catch (Exception ex)
            {
                throw new Exception("Error to read registry!", ex);
            }
            finally
            {
                // Closes the root handle and any opened subkey even when an exception was thrown.
                if (regRoot != null)
                {
                    regRoot.Close();
                    regRoot = null;
                }
                if (regMicrosoft != null)
                {
                    regMicrosoft.Close();
                    regMicrosoft = null;
                }
            }
            Path = path;
            Version = version;
        }
    }
}
