/*
 * Reads a measurement-statistics XML file and stores its part, alignments, features, dimensions
 * and trace fields in database tables through a LINQ to SQL data context that is created on first
 * use. ProcessXMLFile clears the per-run caches, loads the document and runs five steps in a fixed
 * order. Part data comes first because it finds or creates the part and the first transaction, and
 * every later step links to them. Alignments and features come before dimensions because
 * dimensions look up both caches by name. Each step preloads the part's existing rows into a list,
 * matches the XML elements against that list, inserts only what is missing and submits once at its
 * end. The CAD upload methods use the part found by the last import, so they must be called after
 * ProcessXMLFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using System.Data.Linq;
using DBHandler;
using System.Windows.Forms;

namespace PCDMISXMLSTATSTODATABASE
{
    class XMLFileProcessor
    {
        #region Private fields
        /// <summary>
        /// Loaded by ProcessXMLFile and read by every processing step and by GetMaxLoopIndex.
        /// </summary>
        private XDocument m_XMLDoc = null;

        /// <summary>
        /// Created by the DB property on first access and then kept for the life of this instance,
        /// so every step shares one change tracker.
        /// </summary>
        private DBHandler.DataPageDataContext _DB = null;
        /// <summary>
        /// Set by ProcessPartData. It stays null until an import gets that far, and every later
        /// step filters on its SID.
        /// </summary>
        private DBHandler.Part _part = null;

        /// <summary>
        /// Entry 0 is the transaction built from the file's DateTime. The dimension and trace steps
        /// append more entries so that entry N holds the values whose loop label is N+1.
        /// </summary>
        private List<Transaction> _transactions = new List<Transaction>();
        /// <summary>
        /// This and the following lists are replaced by a database query at the start of their
        /// step. Newly inserted entities are appended, so a later element in the same file finds
        /// them before SubmitChanges assigns their keys.
        /// </summary>
        private List<Part_Alignment> _alignments = new List<Part_Alignment>();
        private List<Part_Feature> _features = new List<Part_Feature>();
        private List<Part_Dim_Feat> _dimensions = new List<Part_Dim_Feat>();
        private List<Variable> _variables = new List<Variable>();
        private List<Transaction_Data> _transactionDatas = new List<Transaction_Data>();
        private List<Part_Trace_Name> _traceNames = new List<Part_Trace_Name>();
        private List<Trace_Value> _traceValues = new List<Trace_Value>();
        private List<Transaction_Trace_Data> _transactionTraceDatas = new List<Transaction_Trace_Data>();
        #endregion Private fields

        #region Public Properties
        /// <summary>
        /// Builds the context from the globally configured database option's connection string and
        /// copies that option onto the context.
        /// </summary>
        public DBHandler.DataPageDataContext DB
        {
            get
            {
                if (_DB == null)
                {
                    _DB = new DBHandler.DataPageDataContext(GlobalSettings.Current.DatabaseOption.GetConnectionString());
                    _DB.DatabaseOption = GlobalSettings.Current.DatabaseOption;
                }
                return _DB;
            }
        }

        /// <summary>
        /// Null before the first successful ProcessPartData. After a failed import it may still
        /// hold that import's part.
        /// </summary>
        public DBHandler.Part Part
        {
            get
            {
                return _part;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Initialize runs before loading so that caches from a previous file cannot leak into this
        /// one. The load also happens before the lock, so an unreadable file never locks the
        /// tables. Each step submits its own changes, so if a later step throws, the rows written
        /// by earlier steps stay in the database.
        /// </summary>
        public void ProcessXMLFile(string FileName)
        {
            Initialize();
            m_XMLDoc = XDocument.Load(FileName);
            // All tables stay locked for the whole import and are released at the end, also when
            // a step fails.
            this.DB.LockAllTables("PCDMIS xml stats to Database Tool");
            try
            {
                // Environment.TickCount is in milliseconds, so each log line records the elapsed
                // milliseconds of one step, measured from the end of the previous step.
                int start = Environment.TickCount;
                ProcessPartData();
                int begin = Environment.TickCount;
                GlobalSettings.Current.WriteLog(String.Format("ProcessPartData : {0}", begin - start));
                start = begin;
                ProcessAlignments();
                begin = Environment.TickCount;
                GlobalSettings.Current.WriteLog(String.Format("ProcessAlignments : {0}", begin - start));
                start = begin;
                ProcessFeatures();
                begin = Environment.TickCount;
                GlobalSettings.Current.WriteLog(String.Format("ProcessFeatures : {0}", begin - start));
                start = begin;
                ProcessDimensions();
                begin = Environment.TickCount;
                GlobalSettings.Current.WriteLog(String.Format("ProcessDimensions : {0}", begin - start));
                start = begin;
                ProcessTraceFields();
                begin = Environment.TickCount;
                GlobalSettings.Current.WriteLog(String.Format("ProcessTraceFields : {0}", begin - start));
                start = begin;
            }
            finally
            {
                DB.UnlockAllTables();
            }
        }

        /// <summary>
        /// Resets all per-import state; DB and the loaded context are not reset.
        /// </summary>
        private void Initialize()
        {
            _part = null;
            _transactions.Clear();
            _alignments.Clear();
            _features.Clear();
            _dimensions.Clear();
            _variables.Clear();
            _transactionDatas.Clear();
            _traceNames.Clear();
            _traceValues.Clear();
            _transactionTraceDatas.Clear();
        }

        /// <summary>
        /// Finds or creates the part named in the file and creates the file's first transaction.
        /// Submitting here assigns the part and transaction their SIDs, which the queries of every
        /// later step filter on.
        /// </summary>
        private void ProcessPartData()
        {
            // The root must be an ExecutionTransaction element whose DateTime attribute holds a
            // Windows file time, converted below from UTC to local time.
            long? tickCount = ReadAttributeValueAsLong(m_XMLDoc.Element("ExecutionTransaction"), "DateTime");
            if (tickCount == null)
            {
                throw new Exception("This xml file is Wrong (no DateTime)");
            }
            DateTime transactionTime = DateTime.FromFileTimeUtc(tickCount.Value).ToLocalTime();
            String PartName = ReadAttributeValue(m_XMLDoc.Element("ExecutionTransaction"), "PartData", "PartName");
            if (PartName == null)
            {
                throw new Exception("This xml file is Wrong (no PartName)");
            }

            GlobalSettings.Current.WriteLog("PartName:  " + PartName);
            GlobalSettings.Current.WriteLog("DateTime:  " + transactionTime);

            // Parts flagged as deleted are ignored, so a deleted part with the same name leads to
            // a fresh part row.
            this._part = this.DB.Parts.FirstOrDefault(p => string.Equals(p.Part_Name, PartName) &&
                                        p.Part_Deleted == false);
            if (_part == null)
            {
                _part = new DBHandler.Part();
                _part.Part_Name = PartName;
                // The new part is only queued here; it reaches the database through the
                // SubmitChanges below, together with the transaction.
                DB.Parts.InsertOnSubmit(_part);
            }
                // A transaction with the same part and timestamp means this file was already
                // imported, so the import is refused rather than duplicated.
                Transaction t = this.DB.Transactions.FirstOrDefault( p => p.Part == this._part && p.Transaction_Date == transactionTime);
                if(t == null)
                {
                    t = new Transaction();
                    t.Transaction_Date = transactionTime;
                    t.Part = _part;

                    DB.Transactions.InsertOnSubmit(t);
                    DB.SubmitChanges();
                    this._transactions.Add(t);
                }
                else
                {
                    throw new Exception(string.Format("This Transaction({0}) exist.", transactionTime));
                }
        }

        /// <summary>
        /// Stores each AlignmentCmd found anywhere in the document under its AlignmentID, reusing
        /// the part's existing alignment with that name.
        /// </summary>
        private void ProcessAlignments()
        {
            this._alignments = DB.Part_Alignments.Where(p => p.Part_SID == this._part.SID).ToList();

            // Both matrices are parsed in the projection for every element, so a malformed matrix
            // aborts the import even when the alignment already exists and its matrix would not be
            // stored.
            var aligns = from Alignment in m_XMLDoc.Descendants("AlignmentCmd")
                         select new
                         {
                             Id = ReadAttributeValue(Alignment, "AlignmentID"),
                             MachineToPartMatrix = ReadTransform(Alignment, "MachineToPartMatrix"),
                             CadToPartMatrix = ReadTransform(Alignment, "CadToPartMatrix")
                         };
            foreach (var Alignment in aligns)
            {
                GlobalSettings.Current.WriteLog("Alignment : " + Alignment.Id);
                Part_Alignment align = this._alignments.FirstOrDefault(p => 
                    p.Name == Alignment.Id );
                // Only new alignments get transforms; an existing alignment keeps its stored
                // matrices even if the file's values differ.
                if (align == null)
                {
                    align = new Part_Alignment();
                    align.Part = _part;
                    align.Name = Alignment.Id;
                    this.DB.Part_Alignments.InsertOnSubmit(align);
                    this._alignments.Add(align);

                    Transform transf1 = Alignment.MachineToPartMatrix;                    
                    if (transf1 != null)
                        this.DB.Transforms.InsertOnSubmit(transf1);
                    Transform transf2 = Alignment.CadToPartMatrix;                    
                    if (transf2 != null)
                        this.DB.Transforms.InsertOnSubmit(transf2);
                    
                    // The CAD-to-part matrix goes into Transform and the machine-to-part matrix
                    // into Transform1; a missing matrix leaves its link null.
                    align.Transform = transf2;
                    align.Transform1 = transf1; 
                }
            }
            this.DB.SubmitChanges();
        }

        /// <summary>
        /// Stores each FeatureCmd under its ID together with an extension row for its alignment and
        /// theoretical geometry.
        /// </summary>
        private void ProcessFeatures()
        {
            this._features = DB.Part_Features.Where(p => p.Part_SID == this._part.SID).ToList();

            var feats = from FeatCmd in m_XMLDoc.Descendants("FeatureCmd")
                        select new
                        {
                            // Links the feature to the closest AlignmentCmd sibling before it,
                            // which is the alignment active at that point of the file.
                            AlignmentNode = GetNearestNodeBefore(FeatCmd, "AlignmentCmd"),
                            Id = ReadAttributeValue(FeatCmd, "ID"),
                            Type = ReadAttributeValueAsInt(FeatCmd, "Type"),
                            TheoCentroid = ReadPoint3D(FeatCmd, "TheoCentroid"),
                            TheoVector = ReadVector3D( FeatCmd, "TheoVector"),
                            TheoStartPoint = ReadPoint3D(FeatCmd, "TheoStartPoint"),
                            TheoEndPoint = ReadPoint3D(FeatCmd, "TheoEndPoint"),
                            MeasCentroid = ReadPoint3D(FeatCmd, "MeasCentroid")
                        };

            foreach (var FeatCmd in feats )
            {
                GlobalSettings.Current.WriteLog("Feature Command : " + FeatCmd.Id);
                Part_Feature Feature = this._features.FirstOrDefault(p => 
                    p.Feature_Name == FeatCmd.Id );
                if (Feature == null)
                {
                    Feature = new Part_Feature();
                    Feature.Part = _part;
                    Feature.Feature_Name = FeatCmd.Id;
                    // The type is written only when the feature is created; later files cannot
                    // change it.
                    Feature.Feature_Type = FeatCmd.Type;
                    this.DB.Part_Features.InsertOnSubmit(Feature);
                    this._features.Add(Feature);
                }
                
                Part_Feature_Ext Feature_ext = Feature.Part_Feature_Ext;
                if(Feature_ext == null)
                {
                    Feature_ext = new Part_Feature_Ext();
                    Feature.Part_Feature_Ext = Feature_ext;
                    this.DB.Part_Feature_Exts.InsertOnSubmit(Feature_ext);
                }
                
                if (FeatCmd.AlignmentNode != null)
                {
                    // The alignment link is reassigned on every import and becomes null when no
                    // cached alignment has that ID.
                    Feature_ext.Part_Alignment = this._alignments.FirstOrDefault(p => p.Name == ReadAttributeValue(FeatCmd.AlignmentNode, "AlignmentID"));
                }
                // Each geometry slot is filled only while it is empty, so the first import that
                // supplies a value keeps it. The start point goes to Point3D2 and the end point to
                // Point3D1.
                if (Feature_ext.Point3D == null && FeatCmd.TheoCentroid != null)
                {
                    this.DB.Point3Ds.InsertOnSubmit(FeatCmd.TheoCentroid);
                    Feature_ext.Point3D = FeatCmd.TheoCentroid;
                }
                if (Feature_ext.Vector3D == null && FeatCmd.TheoVector != null)
                {
                    this.DB.Vector3Ds.InsertOnSubmit(FeatCmd.TheoVector);
                    Feature_ext.Vector3D = FeatCmd.TheoVector;
                }
                if (Feature_ext.Point3D2 == null && FeatCmd.TheoStartPoint != null)
                {
                    this.DB.Point3Ds.InsertOnSubmit(FeatCmd.TheoStartPoint);
                    Feature_ext.Point3D2 = FeatCmd.TheoStartPoint;
                }
                if (Feature_ext.Point3D1 == null && FeatCmd.TheoEndPoint != null)
                {
                    this.DB.Point3Ds.InsertOnSubmit(FeatCmd.TheoEndPoint);
                    Feature_ext.Point3D1 = FeatCmd.TheoEndPoint;
                }
            }
            this.DB.SubmitChanges();
        }

        /// <summary>
        /// Stores each DimensionCmd as a dimension, its axis as a variable with nominal and
        /// tolerances, and its measured value as transaction data for the loop pass named in its
        /// ID.
        /// </summary>
        private void ProcessDimensions()
        {
            // DimensionCmd

            this._dimensions = DB.Part_Dim_Feats.Where(p => p.Part_SID == this._part.SID).ToList();

            // Only variables whose dimension belongs to this part are preloaded; variables without
            // a dimension are excluded by the null check.
            this._variables = DB.Variables.Where(p => p.Part_Dim_Feat != null && p.Part_Dim_Feat.Part_SID == this._part.SID).ToList();

            // Limits the preloaded values to the transactions held for this run, so values from
            // earlier imports are never matched.
            this._transactionDatas = DB.Transaction_Datas.Where(p => _transactions.Select(ts => ts.SID).Contains(p.Transaction_SID)).ToList();

            var dims = from DimensionCmd in m_XMLDoc.Descendants("DimensionCmd")
                       select new
                       {
                           // A DimensionID such as "DIM1[3]" gives DimId "DIM1" and LoopIndex 2,
                           // while a plain "DIM1" gives LoopIndex 0.
                           AlignmentNode = GetNearestNodeBefore(DimensionCmd, "AlignmentCmd"),
                           DimId = GetIDWithoutBracket(ReadAttributeValue(DimensionCmd, "DimensionID")),
                           LoopIndex = GetLoopIndex(ReadAttributeValue(DimensionCmd, "DimensionID")),
                           Type = ReadAttributeValueAsInt(DimensionCmd, "Type"),
                           FeatId = ReadAttributeValue(DimensionCmd, "FeatureID"),
                           FeatId2 = ReadAttributeValue(DimensionCmd, "FeatureID2"),
                           Axis = ReadAttributeValue(DimensionCmd, "Axis"),
                           Nominal = ReadAttributeValueAsDouble(DimensionCmd, "Nominal"),
                           Measured = ReadAttributeValueAsDouble(DimensionCmd, "Measured"),
                           PlusTol = ReadAttributeValueAsDouble(DimensionCmd, "PlusTol"),
                           MinusTol = ReadAttributeValueAsDouble(DimensionCmd, "MinusTol")
                       };
            
            int maxLoopIndex = GetMaxLoopIndex();
            foreach (var DimensionCmd in dims)
            {
                GlobalSettings.Current.WriteLog("Dimension Command : " + DimensionCmd.DimId);

                // A dimension is identified by both its type and its name, so two commands with
                // the same name but different types become separate dimensions.
                Part_Dim_Feat part_Dimension = this._dimensions.FirstOrDefault(p => 
                    p.Feature_Type == DimensionCmd.Type && 
                    p.Dimension_Name == DimensionCmd.DimId);

                if (part_Dimension == null)
                {
                    part_Dimension = new Part_Dim_Feat();
                    part_Dimension.Part = _part;
                    part_Dimension.Dimension_Name = DimensionCmd.DimId;
                    part_Dimension.Feature_Type = DimensionCmd.Type;
                    part_Dimension.Feature_Name = DimensionCmd.FeatId;
                    part_Dimension.Feature_Name2 = DimensionCmd.FeatId2;

                    DB.Part_Dim_Feats.InsertOnSubmit(part_Dimension);
                    this._dimensions.Add(part_Dimension);
                }

                Part_Dim_Feat_Ext part_Dimension_ext = part_Dimension.Part_Dim_Feat_Ext;
                if (part_Dimension_ext == null)
                {
                    part_Dimension_ext = new Part_Dim_Feat_Ext();
                    part_Dimension.Part_Dim_Feat_Ext = part_Dimension_ext;
                    DB.Part_Dim_Feat_Exts.InsertOnSubmit(part_Dimension_ext);
                }

                if (DimensionCmd.AlignmentNode != null)
                {
                    part_Dimension_ext.Part_Alignment = this._alignments
                        .FirstOrDefault(p => p.Name == ReadAttributeValue(DimensionCmd.AlignmentNode, "AlignmentID"));
                }


                // The feature links are refreshed on every import and become null when the file
                // names no feature, or a feature that is not cached.
                part_Dimension_ext.Part_Feature = this._features.FirstOrDefault(p => p.Feature_Name == DimensionCmd.FeatId);

                part_Dimension_ext.Part_Feature1 = this._features.FirstOrDefault(p => p.Feature_Name == DimensionCmd.FeatId2);

                // One variable exists per dimension and axis text; a missing Axis attribute gives
                // a null name, which also matches as a key.
                Variable variable = this._variables.FirstOrDefault(p => p.Part_Dim_Feat == part_Dimension && p.Variable_Name == DimensionCmd.Axis);
                if (variable == null)
                {
                    variable = new Variable();
                    variable.Part_Dim_Feat = part_Dimension;
                    variable.Variable_Name = DimensionCmd.Axis;
                    DB.Variables.InsertOnSubmit(variable);
                    this._variables.Add(variable);
                }

                // The nominal and tolerances are written only once, when first seen; later files
                // never update them.
                Variable_Nominal variableNominal = variable.Variable_Nominal;
                if (variableNominal == null)
                {
                    variableNominal = new Variable_Nominal();
                    variableNominal.Variable = variable;
                    variableNominal.Nominal = DimensionCmd.Nominal;
                    variableNominal.Upper_Tolerance = DimensionCmd.PlusTol;
                    // The lower tolerance is stored as zero or negative. A MinusTol of 0.05
                    // becomes -0.05, while -0.05 or null stays as it is.
                    variableNominal.Lower_Tolerance = DimensionCmd.MinusTol <= 0 || DimensionCmd.MinusTol == null ? DimensionCmd.MinusTol : DimensionCmd.MinusTol.Value * -1;
                    DB.Variable_Nominals.InsertOnSubmit(variableNominal);
                }
                // The limit is the number of DimensionCmd and TraceFieldCmd elements, and the
                // message shows the one-based label. For example, with 4 dimensions and 2 trace
                // fields, label [8] gives index 7 and is rejected.
                if (DimensionCmd.LoopIndex > maxLoopIndex)
                {
                    throw new Exception(string.Format("This xml file is Wrong (loop index {0} is out of range)", DimensionCmd.LoopIndex + 1));
                }
                Transaction tmpTransaction = null;
                // Fills the gaps up to the needed pass with extra transactions that share the
                // first transaction's date. With one transaction and LoopIndex 2, two are added.
                // They get their SIDs at the SubmitChanges that ends this step.
                while (DimensionCmd.LoopIndex >= _transactions.Count)
                {
                    tmpTransaction = new Transaction();
                    tmpTransaction.Transaction_Date = _transactions[0].Transaction_Date;
                    tmpTransaction.Part = _part;
                    DB.Transactions.InsertOnSubmit(tmpTransaction);
                    _transactions.Add(tmpTransaction);
                }

                var transaction = _transactions[DimensionCmd.LoopIndex];
                // One value is kept per transaction and variable, so for duplicate commands in the
                // same pass the first measured value wins.
                Transaction_Data transactionData = this._transactionDatas.FirstOrDefault(p => p.Transaction == transaction && p.Variable == variable);
                if (transactionData == null)
                {
                    transactionData = new Transaction_Data();
                    transactionData.Transaction = transaction;
                    transactionData.Variable = variable;
                    transactionData.Data_Value = DimensionCmd.Measured;
                    DB.Transaction_Datas.InsertOnSubmit(transactionData);
                    this._transactionDatas.Add(transactionData);
                }
            }
            this.DB.SubmitChanges();
        }

        private void ProcessTraceFields()
        {
            //TraceFieldCmd
            this._traceNames = DB.Part_Trace_Names.Where(p => p.Part_SID == this._part.SID).ToList();
            // Trace values are matched by their text across the whole part, so one Trace_Value row
            // is shared by every trace name and transaction with the same text.
            this._traceValues = DB.Trace_Values.Where(p => p.Part_SID == this._part.SID).ToList();

            // Rows with a null Transaction_SID are compared as 0 and so are not matched to any
            // transaction of this run.
            this._transactionTraceDatas = DB.Transaction_Trace_Datas.Where(p => _transactions.Select(ts => ts.SID).Contains(p.Transaction_SID ?? 0)).ToList();

            var triggs = from TraceField in m_XMLDoc.Descendants("TraceFieldCmd")
                         select new
                         {
                             // A name such as "SERIAL[2]" gives the trace name "SERIAL" and
                             // LoopIndex 1.
                             Name = GetIDWithoutBracket(ReadAttributeValue(TraceField, "Name")),
                             LoopIndex = GetLoopIndex(ReadAttributeValue(TraceField, "Name")),
                             Value = ReadAttributeValue(TraceField, "Value")
                         };
            
            int maxLoopIndex = GetMaxLoopIndex();
            foreach (var TraceField in triggs)
            {
                GlobalSettings.Current.WriteLog("Name:" + TraceField.Name);
                GlobalSettings.Current.WriteLog("Value:" + TraceField.Value);
                Part_Trace_Name traceName = this._traceNames.FirstOrDefault(p => p.Trace_Name == TraceField.Name);
                if (traceName == null)
                {
                    traceName = new Part_Trace_Name();
                    traceName.Part = _part;
                    traceName.Trace_Name = TraceField.Name;
                    DB.Part_Trace_Names.InsertOnSubmit(traceName);
                    this._traceNames.Add(traceName);
                }

                Trace_Value traceValue = this._traceValues.FirstOrDefault(p => p.Trace_Value1 == TraceField.Value);
                if (traceValue == null)
                {
                    traceValue = new Trace_Value();
                    traceValue.Part = _part;
                    traceValue.Trace_Value1 = TraceField.Value;
                    DB.Trace_Values.InsertOnSubmit(traceValue);
                    this._traceValues.Add(traceValue);
                }

                // The same bound and gap filling as in ProcessDimensions. Transactions added there
                // were already submitted, so only passes beyond them are created here.
                if (TraceField.LoopIndex > maxLoopIndex)
                {
                    throw new Exception(string.Format("This xml file is Wrong (loop index {0} is out of range)", TraceField.LoopIndex + 1));
                }
                Transaction tmpTransaction = null;
                while (TraceField.LoopIndex >= _transactions.Count)
                {
                    tmpTransaction = new Transaction();
                    tmpTransaction.Transaction_Date = _transactions[0].Transaction_Date;
                    tmpTransaction.Part = _part;
                    DB.Transactions.InsertOnSubmit(tmpTransaction);
                    _transactions.Add(tmpTransaction);
                }

                var transaction = _transactions[TraceField.LoopIndex];
                // One trace entry is kept per transaction and trace name; a repeated name in the
                // same pass keeps the first value.
                Transaction_Trace_Data transactionTraceData = this._transactionTraceDatas.FirstOrDefault(p => p.Transaction == transaction && p.Part_Trace_Name == traceName);
                if (transactionTraceData == null)
                {
                    transactionTraceData = new Transaction_Trace_Data();
                    transactionTraceData.Transaction = transaction;
                    transactionTraceData.Part_Trace_Name = traceName;
                    transactionTraceData.Trace_Value = traceValue;
                    DB.Transaction_Trace_Datas.InsertOnSubmit(transactionTraceData);
                    this._transactionTraceDatas.Add(transactionTraceData);
                }
            }

            this.DB.SubmitChanges();
        }
                

        /// <summary>
        /// Returns the text before the first '[' when both '[' and ']' occur. For example,
        /// "DIM1[3]" gives "DIM1" and "DIM1" stays unchanged. A null input, from a missing
        /// attribute, throws NullReferenceException.
        /// </summary>
        private string GetIDWithoutBracket(string idWithBrcket)
        {
            int beginIndex = idWithBrcket.IndexOf("[");
            int endIndex = idWithBrcket.IndexOf("]");
            if (beginIndex == -1 || endIndex == -1) return idWithBrcket;
            return idWithBrcket.Substring(0, beginIndex);
        }

        /// <summary>
        /// Turns the one-based bracket label into a zero-based index: "[3]" gives 2. No brackets, a
        /// non-numeric label, or a label of 1 or less gives 0. When ']' comes before '[', the
        /// negative Substring length throws ArgumentOutOfRangeException.
        /// </summary>
        private int GetLoopIndex(string idWithBrcket)
        {
            int beginIndex = idWithBrcket.IndexOf("[");
            int endIndex = idWithBrcket.IndexOf("]");
            if (beginIndex == -1 || endIndex == -1) return 0;
            string countString = idWithBrcket.Substring(beginIndex + 1, endIndex - beginIndex - 1);
            int count = 0;
            if (!int.TryParse(countString, out count) || count <= 1) return 0;
            return count - 1;
        }

        /// <summary>
        /// Used as the upper bound for loop indexes. It counts elements in the whole document, not
        /// the passes actually labelled.
        /// </summary>
        private int GetMaxLoopIndex()
        {
            return m_XMLDoc.Descendants("DimensionCmd").Count() + m_XMLDoc.Descendants("TraceFieldCmd").Count();
        }

        /// <summary>
        /// Returns the node itself when it already has the name, otherwise walks back through
        /// preceding siblings only. The search ends with null when there is no earlier sibling or
        /// when the previous node is not an element, such as text or an XML comment.
        /// </summary>
        private XElement GetNearestNodeBefore(XElement node, XName name)
        {
            while (node != null && node.Name != name)
            {
                node = node.PreviousNode as XElement;
            }
            return node;
        }

        /// <summary>
        /// Returns null only when the attribute is absent; an empty attribute yields an empty
        /// string.
        /// </summary>
        private string ReadAttributeValue(XElement node, XName attrName)
        {
            XAttribute attr = node.Attribute(attrName);
            if (attr != null)
            {
                return attr.Value;
            }
            return null;
        }

        /// <summary>
        /// Reads the attribute from the named child element and returns null when that child is
        /// missing.
        /// </summary>
        private string ReadAttributeValue(XElement node, string eleName, XName attrName)
        {
            XElement element = node.Element(eleName);
            if (element == null) return null;
            return ReadAttributeValue(element, attrName);
        }

        /// <summary>
        /// Returns null when the attribute is absent, and reports text that does not parse through
        /// ExceptionHandler with a resource message. TryParse here uses the current culture.
        /// </summary>
        private int? ReadAttributeValueAsInt(XElement node, XName attrName)
        {
            XAttribute attr = node.Attribute(attrName);
            if (attr != null)
            {
                int intValue = 0;
                if (int.TryParse(attr.Value, out intValue))
                {
                    return intValue;
                }
                else
                {
                    string strMessage = DPApplication.GetAppResource("strWrongIntFormatErr");
                    ExceptionHandler.ThrowException(string.Format(strMessage + " {0}.", attr));
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the same rules as the int reader; ProcessPartData uses it for the file-time
        /// DateTime.
        /// </summary>
        private long? ReadAttributeValueAsLong(XElement node, XName attrName)
        {
            XAttribute attr = node.Attribute(attrName);
            if (attr != null)
            {
                long longValue = 0;
                if (long.TryParse(attr.Value, out longValue))
                {
                    return longValue;
                }
                else
                {
                    string strMessage = DPApplication.GetAppResource("strWrongLongFormatErr");
                    ExceptionHandler.ThrowException(string.Format(strMessage + " {0}.", attr));
                }
            }
            return null;
        }

        /// <summary>
        /// Same rules as the int reader. Parsing uses the invariant culture's number format, as the
        /// stats file is written with it.
        /// </summary>
        private double? ReadAttributeValueAsDouble(XElement node, XName attrName)
        {
            XAttribute attr = node.Attribute(attrName);
            if (attr != null)
            {
                double doubleValue = 0;
                // NumberStyles.Float allows surrounding whitespace, a leading sign, a decimal
                // point and an exponent but no thousands separator. For example, "1.5E-3" parses,
                // while "1,000.5" is reported as wrong.
                if (double.TryParse(attr.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out doubleValue))
                {
                    return doubleValue;
                }
                else
                {
                    string strMessage = DPApplication.GetAppResource("strWrongDoubleFormatErr");
                    ExceptionHandler.ThrowException(string.Format(strMessage + " {0}.", attr));
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the double from the named child element and returns null when that child is
        /// missing.
        /// </summary>
        private double? ReadAttributeValueAsDouble(XElement node, string eleName, XName attrName)
        {
            XElement element = node.Element(eleName);
            if (element == null) return null;
            return ReadAttributeValueAsDouble(element, attrName);
        }

        /// <summary>
        /// Returns null when the matrix element is absent. When it is present, all twelve values
        /// are required: the Offset X/Y/Z fills row 0, and the Primary, Secondary and Tertiary axis
        /// I/J/K fill rows 1 to 3. Any missing value throws.
        /// </summary>
        private Transform ReadTransform(XElement node, string eleName)
        {
            XElement element = node.Element(eleName);
            if (element == null)
            {
                return null;
            }
            Transform trans = new Transform();
            trans.Data00 = ReadAttributeValueAsDouble(element, "Offset", "X");
            trans.Data01 = ReadAttributeValueAsDouble(element, "Offset", "Y");
            trans.Data02 = ReadAttributeValueAsDouble(element, "Offset", "Z");

            trans.Data10 = ReadAttributeValueAsDouble(element, "PrimaryAxis", "I");
            trans.Data11 = ReadAttributeValueAsDouble(element, "PrimaryAxis", "J");
            trans.Data12 = ReadAttributeValueAsDouble(element, "PrimaryAxis", "K");

            trans.Data20 = ReadAttributeValueAsDouble(element, "SecondaryAxis", "I");
            trans.Data21 = ReadAttributeValueAsDouble(element, "SecondaryAxis", "J");
            trans.Data22 = ReadAttributeValueAsDouble(element, "SecondaryAxis", "K");

            trans.Data30 = ReadAttributeValueAsDouble(element, "TertiaryAxis", "I");
            trans.Data31 = ReadAttributeValueAsDouble(element, "TertiaryAxis", "J");
            trans.Data32 = ReadAttributeValueAsDouble(element, "TertiaryAxis", "K");
            if (trans.Data00 != null && trans.Data01 != null && trans.Data02 != null &&
                trans.Data10 != null && trans.Data11 != null && trans.Data12 != null &&
                trans.Data20 != null && trans.Data21 != null && trans.Data22 != null &&
                trans.Data30 != null && trans.Data31 != null && trans.Data32 != null)
            {
                return trans;
            }
            throw new System.Exception("Matrix data is wrong.");
        }

        /// <summary>
        /// Returns null when the element is absent, and throws when it is present but lacks any of
        /// X, Y or Z.
        /// </summary>
        private Point3D ReadPoint3D(XElement node, string eleName)
        {
            XElement element = node.Element(eleName);
            if (element == null) return null;
            Point3D point = new Point3D();
            point.X = ReadAttributeValueAsDouble(element, "X");
            point.Y = ReadAttributeValueAsDouble(element, "Y");
            point.Z = ReadAttributeValueAsDouble(element, "Z");
            if (point.X != null && point.Y != null && point.Z != null)
            {
                return point;
            }
            throw new System.Exception("Point3D data is wrong.");
        }

        /// <summary>
        /// Returns null when the element is absent, and throws when it is present but lacks any of
        /// I, J or K.
        /// </summary>
        private Vector3D ReadVector3D(XElement node, string eleName)
        {
            XElement element = node.Element(eleName);
            if (element == null) return null;
            Vector3D vector = new Vector3D();
            vector.I = ReadAttributeValueAsDouble(element, "I");
            vector.J = ReadAttributeValueAsDouble(element, "J");
            vector.K = ReadAttributeValueAsDouble(element, "K");
            if (vector.I != null && vector.J != null && vector.K != null)
            {
                return vector;
            }
            throw new System.Exception("Vector3D data is wrong.");
        }

        /// <summary>
        /// Attaches an uploaded solid model to the current part only if it has none yet, so the
        /// first upload per part is kept. It relies on Part from ProcessXMLFile and runs without
        /// the table lock. A null result from UploadFile leaves the part unchanged, and any
        /// exception is passed on through ExceptionHandler.
        /// </summary>
        public void ProcessSolidCadFile(string FileName)
        {
            try
            {
                if (_part.SolidXamlFile != null)
                {
                    return;
                }
                File file = DB.UploadFile(FileName);
                if (file != null)
                {
                    _part.SolidXamlFile = file;
                    DB.SubmitChanges();
                    GlobalSettings.Current.WriteLog("Upload solid cad model successfully!");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
        }

        /// <summary>
        /// Works like ProcessSolidCadFile but fills the part's wireframe model slot, again keeping
        /// the first upload.
        /// </summary>
        public void ProcessWireframeCadFile(string FileName)
        {
            try
            {
                if (_part.WireframeXamlFile != null)
                {
                    return;
                }
                File file = DB.UploadFile(FileName);
                if (file != null)
                {
                    _part.WireframeXamlFile = file;
                    DB.SubmitChanges();
                    GlobalSettings.Current.WriteLog("Upload wireframe cad model successfully!");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
        }
    }
}
