/*
 * Writes a feature command as a FeatureCmd element carrying its ID and Type. It then adds child
 * elements for the theoretical centroid, vector, start and end points and the measured centroid.
 * All values are read as text at index 0 through GetCommandText. A point element is left out when
 * any of its three coordinates comes back empty, but the vector element is written even with empty
 * components.
 */
using System;


namespace DataPageStats
{
    class FeatureStatCommand : StatCommand
    {
        public FeatureStatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
            : base(p_PCDMIS, i_nCommandIndex, i_nCommandCount)
        {
        }

        public override void WriteData(Object Command, XMLDataBaseFile DBFile)
        {
            // This element stays open while the point and vector children are written inside it,
            // and is closed at the end of WriteData.
            DBFile.WriteStartElement("FeatureCmd");

            // THere are Empty features (#FDEL) - and they dont have numeric CommandTypes.
            String sCommandID = PCDMIS.GetProperty(Command, "ID").ToString();
            Console.WriteLine("Writing out data for feature " + sCommandID);
            DBFile.WriteAttributeString("ID", sCommandID);

            // Write the Type that this command has. I.e. TYPE_CIRCLE
            String sType = PCDMIS.GetProperty(Command, "Type").ToString();
            DBFile.WriteAttributeString("Type", sType);


            // The call order fixes the order of the child elements: theoretical values first, then
            // the measured centroid.
            WritePoint3D(Command, DBFile, "TheoCentroid", DataTypes.THEO_X, DataTypes.THEO_Y, DataTypes.THEO_Z);
            WriteVector3D(Command, DBFile, "TheoVector", DataTypes.THEO_I, DataTypes.THEO_J, DataTypes.THEO_K);
            WritePoint3D(Command, DBFile, "TheoStartPoint", DataTypes.THEO_SX, DataTypes.THEO_SY, DataTypes.THEO_SZ);
            WritePoint3D(Command, DBFile, "TheoEndPoint", DataTypes.THEO_EX, DataTypes.THEO_EY, DataTypes.THEO_EZ);

            WritePoint3D(Command, DBFile, "MeasCentroid", DataTypes.MEAS_X, DataTypes.MEAS_Y, DataTypes.MEAS_Z);
            DBFile.WriteEndElement();
        }

        private void WritePoint3D(
            Object Command,
            XMLDataBaseFile DBFile,
            String Name,
            DataTypes X,
            DataTypes Y,
            DataTypes Z
            )
        {
            // Pull out the daata
            String sX = PCDMIS.GetCommandText(Command, X, 0);
            String sY = PCDMIS.GetCommandText(Command, Y, 0);
            String sZ = PCDMIS.GetCommandText(Command, Z, 0);

            // A single empty coordinate drops the whole point; for example, text for X and Y but
            // an empty Z gives no element. Because the start element is not yet open, returning
            // here leaves the nesting balanced.
            if (sX == string.Empty || sY == string.Empty || sZ == string.Empty)
            {
                // not writing a point
                return;
            }

            // Create the Element
            DBFile.WriteStartElement(Name);
            DBFile.WriteAttributeString("X", sX);
            DBFile.WriteAttributeString("Y", sY);
            DBFile.WriteAttributeString("Z", sZ);
            DBFile.WriteEndElement();
        }


        private void WriteVector3D(
            Object Command,
            XMLDataBaseFile DBFile,
            String Name,
            DataTypes I,
            DataTypes J,
            DataTypes K
            )
        {
            // Pull out the data
            String sI = PCDMIS.GetCommandText(Command, I, 0);
            String sJ = PCDMIS.GetCommandText(Command, J, 0);
            String sK = PCDMIS.GetCommandText(Command, K, 0);

            // Create the Element
            DBFile.WriteStartElement(Name);
            DBFile.WriteAttributeString("I", sI);
            DBFile.WriteAttributeString("J", sJ);
            DBFile.WriteAttributeString("K", sK);
            DBFile.WriteEndElement();
        }
    }
}
