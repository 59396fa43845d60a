/*
 * Shared helpers for dialogs and settings input. DialogData pairs a MessageBoxResult with an
 * optional payload, and BaseParameters holds a report key string plus empty virtual hooks for
 * derived parameter classes. StringListOperation turns integer, string and Point3D lists into
 * comma-separated text and back, and compares lists element by element. The ValidationRule
 * subclasses turn a null value into an empty string, then check its length or match it against a
 * regular expression; every rule except the length rule also pops up a Windows Forms message box
 * with its ErrorMessage when the check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Carries a dialog's outcome back to its caller; the parameterless form starts as
    /// MessageBoxResult.None with no Data.
    /// </summary>
    public class DialogData
    {
        public DialogData()
        {
            Result = MessageBoxResult.None;
            Data = null;
        }

        public DialogData(MessageBoxResult dr)
        {
            Result = dr;
            Data = null;
        }

        public DialogData(MessageBoxResult dr, object rs)
        {
            Result = dr;
            Data = rs;
        }

        public MessageBoxResult Result { get; set; }
        public object Data { get; set; }
    }

    /// <summary>
    /// ReportType reads and writes the same _subKey string, so assigning it replaces the key built
    /// by the constructor.
    /// </summary>
    public class BaseParameters
    {
        public string ReportType
        {
            get { return _subKey; }
            set { _subKey = value; }
        }

        private string _subKey = "";

        public BaseParameters() { }

        public BaseParameters(string reportName)
        {
            // The key is the report name under an Option branch: "Sales" gives "\Option\Sales";
            // the parameterless constructor leaves it empty.
            _subKey = @"\Option\" + reportName;
        }

        /// <summary>
        /// These three hooks do nothing here; derived classes override the ones they need.
        /// </summary>
        public virtual void InitParameters() { }
        public virtual void Default() { }
        public virtual void DeleteParamsReg() { }
    }

    public class StringListOperation
    {
        /// <summary>
        /// A comma goes only between items, so [1, 2, 3] gives "1,2,3" and an empty list gives "";
        /// a null list throws when Count is read.
        /// </summary>
        public static string ConvertListToString(List<int> dataList)
        {
            string resultStr = "";
            for (int i = 0; i < dataList.Count; ++i)
            {
                if (i == dataList.Count - 1)
                {
                    resultStr += (dataList[i].ToString());
                }
                else
                {
                    resultStr += (dataList[i].ToString() + ",");
                }
            }
            return resultStr;
        }

        /// <summary>
        /// Items are not escaped, so an item that itself holds a comma comes back from
        /// ConvertStringToList as several items.
        /// </summary>
        public static string ConvertListToString(List<string> strList)
        {
            string resultStr = "";
            for (int i = 0; i < strList.Count; ++i)
            {
                if (i == strList.Count - 1)
                {
                    resultStr += (strList[i]);
                }
                else
                {
                    resultStr += (strList[i] + ",");
                }
            }
            return resultStr;
        }

        public static List<string> ConvertStringToList(string str)
        {
            List<string> resultList = new List<string>();
            // Null or empty input gives an empty list rather than a list holding one empty string.
            if (string.IsNullOrEmpty(str))
            {
                return resultList;
            }
            // Pieces are neither trimmed nor filtered: "a,,b" gives "a", "" and "b", and "a, b"
            // keeps the space in " b".
            string[] subStrs = str.Split(',');
            foreach (var subStr in subStrs)
            {
                resultList.Add(subStr);
            }
            return resultList;
        }

        public static List<int> ConvertStringToIntList(string str)
        {
            List<int> resultList = new List<int>();
            List<string> subStrList = ConvertStringToList(str);
            int iSubStr = 0;
            foreach (var subStr in subStrList)
            {
                iSubStr = 0;                
                // Pieces that do not parse are dropped without error, so "1,x,3" gives [1, 3];
                // parsing uses the current culture.
                if (Int32.TryParse(subStr, out iSubStr))
                {
                    resultList.Add(iSubStr);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Equal means same count and the same value at each index, so order matters: [1, 2] and
        /// [2, 1] differ. A null list throws.
        /// </summary>
        public static bool CompareTwoListEqual(List<int> list1, List<int> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }
            for (int i = 0; i < list1.Count; i++)
            {
                if (list1[i] != list2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static bool CompareTwoListEqual(List<string> list1, List<string> list2)
        {
            if (list1.Count != list2.Count)
            {
                return false;
            }
            for (int i = 0; i < list1.Count; i++)
            {
                // String != compares by ordinal value, so the match is case-sensitive.
                if (list1[i] != list2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each point becomes "X Y Z", and points are joined by commas: (1,2,3) and (4,5,6) give "1
        /// 2 3,4 5 6". Numbers use the invariant culture's format, and ConvertStringToPoint3DColl
        /// parses them with the invariant culture.
        /// </summary>
        public static string ConvertPoint3DCollToString(System.Windows.Media.Media3D.Point3DCollection pt3DColl)
        {
            string resultStr = "";
            for (int i = 0; i < pt3DColl.Count; ++i) 
            {
                resultStr += (pt3DColl[i].X.ToString(CultureInfo.InvariantCulture) + " ");
                resultStr += (pt3DColl[i].Y.ToString(CultureInfo.InvariantCulture) + " ");
                // The last point's Z gets no trailing comma; an empty collection gives "".
                if (i == pt3DColl.Count - 1)
                {
                    resultStr += (pt3DColl[i].Z.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    resultStr += (pt3DColl[i].Z.ToString(CultureInfo.InvariantCulture) + ",");
                }               
            }
            return resultStr;
        }

        public static System.Windows.Media.Media3D.Point3DCollection ConvertStringToPoint3DColl(string str)
        {
            System.Windows.Media.Media3D.Point3DCollection resultColl = new System.Windows.Media.Media3D.Point3DCollection();
            // Unlike ConvertStringToList there is no null check, so null input throws here.
            string[] pt3Ds = str.Split(',');    
            foreach (var pt3D in pt3Ds)
            {
                string[] xyz = pt3D.Split(' ');
                // Pieces without exactly three space-separated parts are skipped: "1 2 3,4 5"
                // yields one point, and "" yields none. Extra spaces make extra parts, so "1  2 3"
                // is skipped; a part that is not a number makes double.Parse throw.
                if (xyz.Count() == 3) 
                {
                    System.Windows.Media.Media3D.Point3D pt = new System.Windows.Media.Media3D.Point3D();
                    pt.X = double.Parse(xyz[0], CultureInfo.InvariantCulture);
                    pt.Y = double.Parse(xyz[1], CultureInfo.InvariantCulture);
                    pt.Z = double.Parse(xyz[2], CultureInfo.InvariantCulture);
                    resultColl.Add(pt);
                }
                
            }
            return resultColl;
        }
    }

    /// <summary>
    /// Both limits default to -1. The minimum test can never fail at -1 since a length is at least
    /// 0, and the maximum is checked only when above 0, so 0 also means no upper limit. With 2 and
    /// 5, "a" and "abcdef" fail while "abc" passes. ErrorMessage starts null, so a failing result
    /// then carries no message.
    /// </summary>
    public class StringRangeValidationRule : ValidationRule
    {
        private int _minimumLength = -1;
        private int _maximumLength = -1;
        
        public int MinimumLength
        {
            get { return _minimumLength; }
            set { _minimumLength = value; }
        }

        public int MaximumLength
        {
            get { return _maximumLength; }
            set { _maximumLength = value; }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            // A null value becomes ""; the next line also covers a ToString override that returns
            // null.
            string inputString = (value ?? string.Empty).ToString();

            if (inputString == null) inputString = string.Empty;

            if ((inputString.Length < this.MinimumLength) || (this.MaximumLength > 0 && inputString.Length > this.MaximumLength))
            {
                result = new ValidationResult(false, ErrorMessage);
            }

            return result;
        }
    }

    /// <summary>
    /// 輸入設定值必須是正整數
    /// </summary>
    public class StringToPosIntValidationRule : ValidationRule
    {
        /// <summary>
        /// Read through DPApplication.GetAppResource with key "strErrStringToPosInt" each time a
        /// rule instance is created.
        /// </summary>
        private string _errorMessage = DPApplication.GetAppResource("strErrStringToPosInt");
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isPosNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);

                // The message box appears during the Validate call itself, once for every failing
                // call.
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isPosNum(string numStr)
        {
            // Accepts "1" or "250"; rejects "", "0", "007", "+5" and "-3". No upper bound is
            // checked, so digit strings beyond the int range still pass.
            string pattern = @"^([1-9]\d*)$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 輸入設定值必須是整數(含0)
    /// </summary>
    public class StringToPosZeroIntValidationRule : ValidationRule
    {        
        string _errorMessage = "The input number is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isPosZeroNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性(正整數含0)
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isPosZeroNum(string numStr)
        {
            // Any run of digits passes, leading zeros included, so "0" and "007" pass while "",
            // "+1" and "-1" fail.
            string pattern = @"^([0-9]\d*)$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 輸入設定值必須是整數且0至255
    /// </summary>
    public class StringToColorIntValidationRule : ValidationRule
    {        
        string _errorMessage = "The input number is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isColorIntNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isColorIntNum(string numStr)
        {
            // Accepts one digit; two digits not starting with 0; 1 followed by any two digits; 2
            // followed by 0–4 and any digit; or 25 followed by 0–5. "255" and "249" pass; "256"
            // and "05" fail.
            string pattern = @"^([1]{1}[0-9]{1}[0-9]{1}|[2]{1}[0-4]{1}[0-9]{1}|[2]{1}[5]{1}[0-5]{1}|[1-9]{1}[0-9]{1}|[0-9]{1})$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 轉換日期格式，字串以3位數字，從第一位數起為 年月日
    /// </summary>
    public class StringToTransDateValidationRule : ValidationRule
    {        
        string _errorMessage = "The input number is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isTransDateNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isTransDateNum(string numStr)
        {
            // Exactly three digits: the first 1 or 2, the next two each 0 to 5. "125" and "200"
            // pass; "106" and "305" fail.
            string pattern = @"^([1-2]{1}[0-5]{1}[0-5]{1})$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }
    /// <summary>
    /// 輸入設定值必須是整數或實數
    /// </summary>
    public class StringToDoubleValidationRule : ValidationRule
    {
        string _errorMessage = "The input number is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        /// <summary>
        /// Static, so every instance and caller shares it. It starts true, each failing Validate
        /// sets it to false, and nothing in this class sets it back to true.
        /// </summary>
        private static bool _result = true;

        public static bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isPosNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                Result = false;

                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isPosNum(string numStr)
        {
            // Every part of the pattern is optional, so "", "+", "." and "-." pass along with
            // "3.", ".5" and "-2.75"; "1e5" and "1,5" fail.
            string pattern = @"^([+-]?\d*\.?\d*)$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 輸入設定值必須是非負實數
    /// </summary>
    public class StringToNotNegDoubleValidationRule : ValidationRule
    {
        string _errorMessage = "The input number is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isNotNegNum(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷輸入數字的正確性
        /// </summary>
        /// <param name="numStr">數字文字型態</param>
        /// <returns>輸入數字是否正確</returns>
        private bool isNotNegNum(string numStr)
        {
            // Accepted forms are "0"; a number starting 1–9 with or without a dot, such as "5",
            // "12." or "12.5"; "0." followed by digits that include a nonzero one, such as "0.05";
            // or an optional 0, a dot and only zeros, such as ".0" or "0.00".
            string pattern = @"^([1-9]\d*\.?\d*|0\.\d*[1-9]\d*|0?\.0+|0)$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(numStr))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 輸入設定值必須是mail格式
    /// </summary>
    public class EmailAddrValidationRule : ValidationRule
    {
        string _errorMessage = "The input Email address is not correct!";
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);
            string inputString = (value ?? string.Empty).ToString();
            if (inputString == null) inputString = string.Empty;
            if (!this.isEmail(inputString))
            {
                result = new ValidationResult(false, ErrorMessage);
                System.Windows.Forms.MessageBox.Show(ErrorMessage);
            }

            return result;
        }

        /// <summary>
        /// 判斷 Email 位址字串的正確性
        /// </summary>
        /// <param name="inputEmail">E-Mail位址</param>
        /// <returns>輸入Email位址是否正確</returns>
        public bool isEmail(string inputEmail)
        {
            string pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            System.Text.RegularExpressions.Regex pReg = new System.Text.RegularExpressions.Regex(pattern);
            if (pReg.IsMatch(inputEmail))
                return true;
            else
                return false;
        }
    }
}
