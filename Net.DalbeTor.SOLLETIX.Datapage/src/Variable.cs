/*
 * Holds one measured feature: its names, specification limits, statistics and its list of
 * measurements. Each measurement is a TransData with a value, a date string and named trace
 * values. XMLParser fills in the name, the limits and the measurements. The statistic properties
 * only store values; this class computes nothing.
 */
using System;
using System.Collections.Generic;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class Variable
    {
        private string _featureName;
        private string _variableName;
        private string _feature_Variable_Name;

        private double _upperTolerance;
        private double _lowerTolerance;
        private double _norminal;
        private double _lsl;
        private double _usl;

        /// <summary>
        /// Created once and never replaced, so a reference taken from the getter stays valid after
        /// later sets.
        /// </summary>
        private List<TransData> _transDataList = new List<TransData>();
        private double _ixucl;
        private double _ixlcl;

        public List<TransData> TransDataList
        {
            get { return _transDataList; }
            set
            {
                // Copies the items of value into the existing list instead of storing value, so
                // later changes to the passed list do not show here. A null value throws when
                // iterated, and passing the getter's own list clears it and leaves it empty.
                _transDataList.Clear();
                foreach (TransData item in value)
                {
                    _transDataList.Add(item);
                }
            }
        }

        public String FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }
        public String VariableName
        {
            get { return _variableName; }
            set { _variableName = value; }
        }
        public String Feature_Variable_Name
        {
            // XMLParser stores the feature element's XML name here.
            get { return _feature_Variable_Name; }
            set { _feature_Variable_Name = value; }
        }

        public double sg { get; set; }
        public double s { get; set; }
        public double Cp { get; set; }
        public double Cpk { get; set; }
        public double UpperTolerance
        {
            get { return _upperTolerance; }
            set { _upperTolerance = value; }
        }
        public double LowerTolerance
        {
            get { return _lowerTolerance; }
            set { _lowerTolerance = value; }
        }
        public double Nominal
        {
            get { return _norminal; }
            set { _norminal = value; }
        }
        public double LSL
        {
            get { return _lsl; }
            set { _lsl = value; }
        }
        public double USL
        {
            get { return _usl; }
            set { _usl = value; }
        }
        public double Pp { get; set; }
        public double Ppk { get; set; }
        public double avgX { get; set; }
        public double Bar_Whisker { get; set; }
        public double IXUCL
        {
            get { return _ixucl; }
            set { _ixucl = value; }
        }
        public double IXLCL
        {
            get { return _ixlcl; }
            set { _ixlcl = value; }
        }
    }

    /// <summary>
    /// One measurement: XMLParser sets MeasDate from the data element's name, DataValue from its
    /// text and TraceData from its attributes.
    /// </summary>
    public class TransData
    {
        private double _dataValue;
        private string _measDate;
        private Dictionary<String, String> _traceData = new Dictionary<string, string>();

        public double DataValue
        {
            get { return _dataValue; }
            set { _dataValue = value; }
        }

        public string MeasDate
        {
            get { return _measDate; }
            set { _measDate = value; }
        }

        public Dictionary<String, String> TraceData
        {
            get { return _traceData; }
            // The setter replaces the dictionary itself, unlike Variable.TransDataList, which
            // copies items.
            set { _traceData = value; }
        }
    }
}
