using Microsoft.Office.Interop.Excel;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    /// <summary>
    /// Which out-of-range readings the exception report lists.
    /// </summary>
    public enum ExceptionTypes
    {
        /// <summary>
        /// 输出超差的部分
        /// </summary>
        OutTol,
        /// <summary>
        /// 输出控制线之外的部分
        /// </summary>
        OutCtl,
        /// <summary>
        /// 输出超差和控制线之外的部分
        /// </summary>
        Both,
    }

    /// <summary>
    /// 对应RP插件中的TextReportOptionsControl菜单项，配置ID
    /// </summary>
    public enum TextReportTypes
    {
        None,
        
        /// <summary>
        /// 数据报告
        /// </summary>
        DataTxtReport = 100,
        
        /// <summary>
        /// 变量报告
        /// </summary>
        VariableTxtReport = 101,
        
        /// <summary>
        /// PPAP报告
        /// </summary>
        PPAPTxtReport = 102,
        
        /// <summary>
        /// 测量报告
        /// </summary>
        MeasTxtReport = 103,
        
        /// <summary>
        /// 简约报告
        /// </summary>
        SpreadsheetTxtReport = 104,
        
        /// <summary>
        /// 超差报告
        /// </summary>
        ExceptOutOfSpecTxtReport = 105,
        
        /// <summary>
        /// 变量统计
        /// </summary>
        ExceptVarTxtReport = 106,
        
        /// <summary>
        /// 追溯报告
        /// </summary>
        TraceTxtReport = 107,
        
        /// <summary>
        /// 概率报告
        /// </summary>
        ProbabilityTxtReport = 108,
        
        /// <summary>
        /// STI报告
        /// </summary>
        StiTxtReport = 109,
        
        /// <summary>
        /// 查询报告
        /// </summary>
        QueryLabelTxtReport = 110,
        
        /// <summary>
        /// ISIR报告
        /// </summary>
        ISIRTxtReport = 111,

        
    }
}
