using System;
using System.Globalization;
using System.Linq;

namespace DataPageStats
{
    /// <summary>
    /// Writes one DimensionCmd element per dimension command. It uses the static IDs saved from the
    /// last start-block command when the command's own IDs are empty.
    /// </summary>
    class DimensionStatCommand : StatCommand 
    {
        public DimensionStatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
            : base(p_PCDMIS, i_nCommandIndex, i_nCommandCount)
        {
        }

        public override void WriteData(Object Command, XMLDataBaseFile DBFile)
        {

            // Start-block commands only save their IDs for the dimensions that follow, and they
            // write nothing.
            if (HandleStartDimensionBlockCommand(Command))
            {
                return;
            }

            DBFile.WriteStartElement("DimensionCmd");
            Object DimensionCmd = PCDMIS.GetProperty(Command, "DimensionCommand");

            // The ID is written first so it comes before the other attributes of the element.
            this.WriteDimensionId(Command, DBFile);

            String sType = PCDMIS.GetProperty(Command, "Type").ToString();
            DBFile.WriteAttributeString("Type", sType);

            WriteFeatureId(DBFile, DimensionCmd);

            // FeatureID2 is only written when the parent command is a 2D/3D angle or distance.
            WriteSecondFeatureID(DBFile, DimensionCmd);

            DBFile.WriteAttributeString("Axis", PCDMIS.GetProperty(DimensionCmd, "AxisLetter").ToString());
            DBFile.WriteAttributeString("Nominal", Convert.ToString(PCDMIS.GetProperty(DimensionCmd, "Nominal"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("Measured", Convert.ToString(PCDMIS.GetProperty(DimensionCmd, "Measured"), CultureInfo.InvariantCulture));

            DBFile.WriteAttributeString("PlusTol", Convert.ToString(PCDMIS.GetProperty(DimensionCmd, "Plus"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("MinusTol", Convert.ToString(PCDMIS.GetProperty(DimensionCmd, "Minus"), CultureInfo.InvariantCulture));

            DBFile.WriteEndElement();
        }

        /// <summary>
        /// When Feat1 is empty, the feature ID of the last start-block command is used. If no
        /// start-block command has been handled yet, that static is still null.
        /// </summary>
        private void WriteFeatureId(XMLDataBaseFile DBFile, Object DimensionCmd)
        {
            String featID = PCDMIS.GetProperty(DimensionCmd, "Feat1").ToString();

            // If the User "Replays" GEO MEASURE -> Dimensions are still listed. But the Feat1 property is now empty. 
            if (featID.Length == 0)
            {
                featID = m_LastFeatId;
            }

            DBFile.WriteAttributeString("FeatureID", featID);
        }

        private void WriteSecondFeatureID(XMLDataBaseFile DBFile, Object DimensionCmd)
        {
            //check if dimension is angle or size
            Object Parent = PCDMIS.GetProperty(DimensionCmd, "Parent");
            // The type checked here is the parent's type, not this command's own Type.
            CommandTypes ParentType = (CommandTypes)PCDMIS.GetProperty(Parent, "Type");
            switch (ParentType)
            {
                case CommandTypes.DIMENSION_2D_ANGLE:
                case CommandTypes.DIMENSION_3D_ANGLE:
                case CommandTypes.DIMENSION_2D_DISTANCE:
                case CommandTypes.DIMENSION_3D_DISTANCE:
                    {
                        String featID2 = PCDMIS.GetProperty(DimensionCmd, "Feat2").ToString();
                        DBFile.WriteAttributeString("FeatureID2", featID2);
                        break;
                    }

                default:
                    {
                        break;
                    }
            }




        }

        /// <summary>
        /// Example: an empty own ID, a saved ID "LOC1", count 2 and index 2 give "LOC1[2]".
        /// </summary>
        private void WriteDimensionId(Object Command, XMLDataBaseFile DBFile)
        {
            // If we're looping through commands, we need to stick the index ([1]) on
            String sCommandID = GetLoopedID(Command, "ID");

            // For some reason (a really stupid one), if you use Dimensions in GEO MEASURE, and you repeat execute the GEO MEASURE command
            // The dimensions ARE listed, AND they enter the loop, BUT they have no IDs anymore.
            // SO -> we Stick the Dimension ID saved from the last POINT/DIMENSION_START command onto it. 
            if (sCommandID.Length == 0)
            {
                sCommandID = m_LastDimId;
                // NOTE -> we take the ID, not the looped ID. THIS makes it a true "<last_command>" semantic
                // regardless if the last commands were executed in a repeat block.. 
                if (this.m_nCommandCount > 1)
                {
                    sCommandID = sCommandID + "[" + this.m_nCommandIndex + "]";
                }
            }
            Console.WriteLine("Writing Data for Dimension " + sCommandID);
            DBFile.WriteAttributeString("DimensionID", sCommandID);
        }

        private bool HandleStartDimensionBlockCommand(Object Command)
        {
            // Both true-position and plain start types are treated as block starts.
            CommandTypes Type = (CommandTypes)PCDMIS.GetProperty(Command, "Type");
            if (Type == CommandTypes.DIMENSION_TRUE_START_POSITION ||
                Type == CommandTypes.DIMENSION_START_LOCATION)
            {
                // Save the Dimension ID & Feat ID and DataType for those terrible dimensions, that haven't got any data..
                Object Dimension = PCDMIS.GetProperty(Command, "DimensionCommand");

                // DONT use the looped ID, THE DIMENSION ID is invalid, once we left the GEO MEASURE loop.
                // So we are asking for the Loop[1], Result in a later stage..
                // If the thing is looping, thats BAD -> it doesnt have to have anything to do with the dimension BEFORE or AFTER it.

                // use the command in the loop ID
                m_LastDimId = PCDMIS.GetProperty(Command, "ID").ToString();
                // And the First Feature Name
                m_LastFeatId = PCDMIS.GetProperty(Dimension, "Feat1").ToString();
                return true;
            }
            return false;
        }
    }
}
