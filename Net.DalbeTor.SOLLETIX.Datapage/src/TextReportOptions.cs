/*
 * Holds the options for text report output as public fields with defaults, plus a method that
 * copies some of them.
 */
using System;
using System.Collections.Generic;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class TextReportOptions
    {
        public bool IsPaginationDataRpt = true;//设置数据报告输出按分段还是按试样输出

        public bool IsHeaderAsTransDate = true;//数据报告是否是 transdata形式数据

        public bool IsOutputDev;//指示是否输出标准偏差

        public bool IsOutCauseCode;//是否输出原因码

        public bool IsTraceValueDisped;//是否追溯值数据

        public int MeasRptSelectedTransIndex;//变量报告选中的TransDataIndex

        public ExceptionTypes ExceptionOutType;//异常报告类型


        /// <summary>
        /// Defaults to the four capability indices; the setter stores the given list itself, so
        /// later changes by the caller show here.
        /// </summary>
        private List<String> _stiSelParams = new List<string>() { "Pp", "Ppk", "Cp", "Cpk" };
        public List<String> StiSelParams
        {
            get { return _stiSelParams; }
            set { _stiSelParams = value; }
        }
        public bool StiIsPagination = true;

        public string ExceptTraceName = "OPERATOR";
        /// <summary>
        /// Copies only IsHeaderAsTransDate, IsOutCauseCode and IsOutputDev from options; every
        /// other field keeps its own value.
        /// </summary>
        public void Clone(TextReportOptions options)
        {
            this.IsHeaderAsTransDate = options.IsHeaderAsTransDate;
            this.IsOutCauseCode = options.IsOutCauseCode;
            this.IsOutputDev = options.IsOutputDev;
        }
    }
}
