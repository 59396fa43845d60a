using System;
using System.Linq;


namespace DataPageStats
{
    class FeatureControlFrameStatCommand : StatCommand
    {
        private String m_sLastFeatName = "";
        private Object m_Command;
        private XMLDataBaseFile m_DBFile;
        private int m_OneBasedIndex;
        private String m_DimId;
        /// <summary>
        /// Comma-terminated list of the ID+feature+axis keys already written by this instance.
        /// </summary>
        private String m_HandledCombinations = "";

        public FeatureControlFrameStatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
            : base(p_PCDMIS, i_nCommandIndex, i_nCommandCount)
        {
        }

        public override void WriteData(Object Command, XMLDataBaseFile DBFile)
        {
            // Must come first. Every helper below reads m_Command, m_DBFile and m_DimId.
            this.Init(Command, DBFile);

            // This one is an observed nasty case. 
            // Its the "RF" Tolerance zone Feature Name holder, with Uppercase 'U' as the Axis letter.
            // The Features of the Rows don't ALL have Axis letters. 
            // WE expect Line 2 to have the Axis letter though.. 
            Console.WriteLine("Writing out Feature control Frame Summary Data");
            this.OutputDataGroup(
                DataTypes.SUMMARY_FEAT,
                DataTypes.SUMMARY_AXIS,
                DataTypes.SUMMARY_NOMINAL,
                DataTypes.SUMMARY_MEAS,
                DataTypes.SUMMARY_PLUSTOL,
                DataTypes.SUMMARY_MINUSTOL,
                "U");

            Console.WriteLine("Writing out Feature control Frame Line1 Data");
            this.OutputDataGroup(
                DataTypes.LINE1_FEATNAME,
                DataTypes.NONE,
                DataTypes.LINE1_NOMINAL,
                DataTypes.LINE1_MEAS,
                DataTypes.LINE1_PLUSTOL,
                DataTypes.LINE1_MINUSTOL,
                "D");

            // Note that the W/LF Tolerance zone doesnt seem to have an axis in L2
            // AND they dont seem to have a feature Name. 
            Console.WriteLine("Writing out Feature control Frame Line2 Data");
            this.OutputDataGroup(
                DataTypes.LINE2_FEATNAME,
                DataTypes.LINE2_AXIS,
                DataTypes.LINE2_NOMINAL,
                DataTypes.LINE2_MEAS,
                DataTypes.LINE2_PLUSTOL,
                DataTypes.LINE2_MINUSTOL,
                "M");

            Console.WriteLine("Writing out Feature control Frame Line3 Data");
            this.OutputDataGroup(
                DataTypes.LINE3_FEATNAME,
                DataTypes.LINE2_AXIS, // 3rd line uses Line2!! Axis
                DataTypes.LINE3_NOMINAL,
                DataTypes.LINE3_MEAS,
                DataTypes.LINE3_PLUSTOL,
                DataTypes.LINE3_MINUSTOL,
                "M");
        }

        private void Init(Object Command, XMLDataBaseFile DBFile)
        {
            this.m_DBFile = DBFile;
            this.m_Command = Command;

            // Whole-command values such as the ID and the GDT symbol are read with index 0.
            // Per-row values use the one-based row index.
            this.m_DimId = PCDMIS.GetCommandText(m_Command, DataTypes.ID, 0);
        }

        /// <summary>
        /// Writes one element per feature name reported for the row. A count of 0 writes nothing
        /// for that row.
        /// </summary>
        private void OutputDataGroup(
            DataTypes FeatName,
            DataTypes Axis,
            DataTypes Nominal,
            DataTypes Measured,
            DataTypes PlusTol,
            DataTypes MinusTol,
            String sDefaultAxisLetter)
        {
            // Get the amount of Feature Names - there can be 3 names in each row (surface, axis, value)
            // if GDT Symbol = ANGULARITY, then we should have 3
            int nFeatureNameCount = PCDMIS.GetCommandDataTypeCount(m_Command, FeatName);
            for (int nIndex = 0; nIndex < nFeatureNameCount; nIndex++)
            {
                // Output the Specific Feature Line
                this.OutputDataItem(nIndex, FeatName, Axis, Nominal, Measured, PlusTol, MinusTol, sDefaultAxisLetter);
            }
        }

        private void OutputDataItem(
            int nIndex,
            DataTypes Feature,
            DataTypes Axis,
            DataTypes Nominal,
            DataTypes Meas,
            DataTypes PlusTol,
            DataTypes MinusTol,
            String sDefaultAxisLetter)
        {
            // The loop counts from 0, but GetText for row items is addressed one-based.
            this.m_OneBasedIndex = nIndex + 1;
            this.m_DBFile.WriteStartElement("DimensionCmd");

            // Begin with the FeatureName -> SINCE we need to decode this one for both..
            this.HandleDimensionAxisFeatureCombo(Feature, Axis, sDefaultAxisLetter);

            // Get the Data somewhere
            this.WriteIndexedDataItem("Nominal", Nominal);
            // Empty values are omitted, so an element can lack any of these four attributes.
            this.WriteIndexedDataItem("Measured", Meas);
            this.WriteIndexedDataItem("PlusTol", PlusTol);
            this.WriteIndexedDataItem("MinusTol", MinusTol);

            m_DBFile.WriteEndElement();
        }

        private void HandleDimensionAxisFeatureCombo(DataTypes Feature, DataTypes Axis, String sDefaultAxisLetter)
        {
            // The axis starts empty, so a row without an axis data type gets its axis from the
            // encoded name or the default.
            String sFeatureName = "", sAxisName = "";
            // Get the feature name
            this.GetFeatNameAndAxisLetter(Feature, Axis, sDefaultAxisLetter, ref sFeatureName, ref sAxisName);

            // Write the Dimension ID 
            String sDimensionID = GetDimensionID(sFeatureName, sAxisName);
            m_DBFile.WriteAttributeString("DimensionID", sDimensionID);
            // Write the Type that this command has. I.e. TYPE_FLATNESS
            String sType = PCDMIS.GetProperty(m_Command, "Type").ToString();
            m_DBFile.WriteAttributeString("Type", sType);
            // Write the GDT Symbol. I.e Flatness
            String sGDTSymbol = PCDMIS.GetCommandText(m_Command, DataTypes.GDT_SYMBOL, 0);
            m_DBFile.WriteAttributeString("GDT_SYMBOL", sGDTSymbol);

            m_DBFile.WriteAttributeString("FeatureID", sFeatureName);
            // Kept for the next row, which may have an empty name.
            m_sLastFeatName = sFeatureName;

            m_DBFile.WriteAttributeString("Axis", sAxisName);
        }

        private void GetFeatNameAndAxisLetter(DataTypes FeatName, DataTypes Axis, String sDefaultAxisLetter, ref String FeatureName, ref String AxisLetter)
        {
            FeatureName = PCDMIS.GetCommandText(m_Command, FeatName, this.m_OneBasedIndex);

            // Some rows have no axis data type
            if (Axis != DataTypes.NONE)
            {
                AxisLetter = PCDMIS.GetCommandText(m_Command, Axis, this.m_OneBasedIndex);
            }

            // Parsing runs before trimming, so only the final feature part is trimmed, not the
            // axis.
            ParseEncodedNameAndAxis(ref FeatureName, ref AxisLetter, sDefaultAxisLetter);
            //Remove spaces around the name
            FeatureName = FeatureName.Trim();

            // The 'Last Feature' holder, in case this is one of the nasty W/LF Tolerance zone things
            if (FeatureName.Length == 0)
            {
                FeatureName = this.m_sLastFeatName;
            }
        }

        /// <summary>
        /// "A:X:CIR1" gives the feature "CIR1" and, only if the row axis is empty, the axis "X".
        /// "F:PLN1" gives "PLN1". Names with no colon or more than two colons are left as they are.
        /// An axis that is still empty then takes the default.
        /// </summary>
        private static void ParseEncodedNameAndAxis(ref String sFeatNameData, ref String sAxisName, String DefaultAxisLetter)
        {
            string[] asSplitName = sFeatNameData.Split(new char[] { ':' });
            if (asSplitName.Length == 3)
            {
                //case 1
                //[WL][:Axis:Feat] -> Add the WL, overwrite the given one, overwrite the feat.
                //[RF][:Axis:Feat]
                sFeatNameData = asSplitName[2];
                //overwrite the given axis.
                if (sAxisName.Length == 0)
                {
                    sAxisName = asSplitName[1];
                }
            }
            else if (asSplitName.Length == 2)
            {
                //case 2
                //[F(#1814:Feat1)]    - true for flatness
                sFeatNameData = asSplitName[1];
            }

            // there was no axis name. 
            if (sAxisName.Length == 0)
            {
                sAxisName = DefaultAxisLetter;
            }
        }

        /// <summary>
        /// Null or empty text adds no attribute, rather than an empty one.
        /// </summary>
        private void WriteIndexedDataItem(String Attribute, DataTypes DataType)
        {
            String sData = PCDMIS.GetCommandText(m_Command, DataType, this.m_OneBasedIndex);

            if (!String.IsNullOrEmpty(sData))
            {
                m_DBFile.WriteAttributeString(Attribute, sData);
            }
        }

        /// <summary>
        /// Example: m_DimId "FCF1", count 2, index 1 gives "FCF1[1]". The third element with the
        /// same feature and axis becomes "FCF1[1](3)". The duplicate key uses the unlooped m_DimId.
        /// </summary>
        private String GetDimensionID(String FeatureName, string AxisName)
        {
            // If we're looping through commands, we need to stick the index ([1]) on
            int nDimensionCount = 1;

            String sDimensionID = this.m_DimId ;
            if (this.m_nCommandCount > 1)
            {
                sDimensionID = sDimensionID + "[" + this.m_nCommandIndex + "]";
            }

            // Check if that was the Nth time this combination was used
            nDimensionCount = CheckForUsedCombinationOfDimensionIdFeatureIdAndAxis(FeatureName, AxisName);
            if(nDimensionCount>1)
            {
                // Looped count -> add to the actual Count
                sDimensionID = sDimensionID + "(" + nDimensionCount.ToString() + ")";
            }
            
            return sDimensionID;
        }

        /// <summary>
        /// Returns how many times this key has now been used. Calls 1, 2 and 3 for the feature
        /// "CIR1" with axis "X" return 1, 2 and 3. By the third call the list holds "FCF1CIR1X,",
        /// "FCF1CIR1X,", "FCF1CIR1X2,", "FCF1CIR1X,", "FCF1CIR1X2,", "FCF1CIR1X3,". The match is a
        /// plain substring search.
        /// </summary>
        private int CheckForUsedCombinationOfDimensionIdFeatureIdAndAxis(String FeatureName, string AxisName)
        {
            int nDimensionCount = 1;

            // Create a check string from the 3 values and add a ',' at the end
            String sCombination = this.m_DimId + FeatureName + AxisName + ",";

            // Check if this Combo was Handled before AND CONTINUE TO CHECK AS OFTEN AS POSSIBLE
            int nPosition = this.m_HandledCombinations.IndexOf(sCombination);
            while (nPosition != -1)
            {
                this.m_HandledCombinations += sCombination;
                nDimensionCount++;

                // Create a check string from the 3 values and the count, and add a ',' at the end
                sCombination = this.m_DimId + FeatureName + AxisName + nDimensionCount.ToString() + ",";

                // Check if this combo was handled before and continue
                nPosition = this.m_HandledCombinations.IndexOf(sCombination);
            }

            this.m_HandledCombinations += sCombination;

            return nDimensionCount;
        }
    }
}
