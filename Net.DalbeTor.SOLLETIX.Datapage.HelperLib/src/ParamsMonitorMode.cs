using System;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// GetObj hands out one shared instance. The public constructors still allow separate
    /// instances, each of which reads the registry.
    /// </summary>
    public class ParamsMonitorMode : BaseParameters
    {
        private static ParamsMonitorMode _obj;

        private bool _isLastTransCal = true;
        public bool IsLastTransCal
        {
            get { return _isLastTransCal; }
            set { _isLastTransCal = value; }
        }

        /// <summary>
        /// The default value of the parameter and its name in registry.
        /// </summary>
        public bool DefaultIsLastTransCal = true;
        /// <summary>
        /// Registry value name under the ReportType subkey. Renaming it leaves values already
        /// stored unread.
        /// </summary>
        public string IsLastTransCalStr = "IsLastTransCalculation";

        #region Construct

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamsMonitorMode"/> class.
        /// </summary>
        public ParamsMonitorMode() : this("Tools")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParamsMonitorMode"/> class.
        /// </summary>
        /// <param name="reportType">Type of the report.</param>
        public ParamsMonitorMode(string reportType)
            : base(reportType)
        {
            // Values are loaded from the registry as soon as an instance is built.
            InitParameters();
        }

        public static ParamsMonitorMode GetObj()
        {
            if (_obj == null)
            {
                _obj = new ParamsMonitorMode();
            }
            return _obj;
        }

        #endregion Construct
        #region IParameters Members

        public override void InitParameters()
        {
            // Read parameters in registry.
            object obj = null;

            // The default is passed as the string "True" or "False", so both paths reach
            // bool.Parse as a string. A stored value must be text that reads True or False.
            obj = DPReg.GetParamValue(ReportType, IsLastTransCalStr, DefaultIsLastTransCal.ToString());
            _isLastTransCal = bool.Parse((string)obj);
        }

        public override void Default()
        {
            // Resets memory only; the registry value is untouched.
            _isLastTransCal = DefaultIsLastTransCal;
        }

        public override void DeleteParamsReg()
        {
            DPReg.DeleteRegValue(ReportType, IsLastTransCalStr);
        }
        #endregion
    }
}
