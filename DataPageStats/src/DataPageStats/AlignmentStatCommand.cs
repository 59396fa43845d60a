/*
 * Writes one alignment command into the XML database file as an AlignmentCmd element holding its
 * machine-to-part and CAD-to-part transforms. WriteData opens the element and tags it with the
 * alignment ID. It then has WriteMatrix emit one child per matrix, each made of three axis
 * elements with I/J/K attributes and an Offset element with X/Y/Z attributes. Every start call is
 * paired with an end call, so the nesting stays balanced.
 */
using System;
using System.Globalization;


namespace DataPageStats
{
    class AlignmentStatCommand : StatCommand
    {
        public AlignmentStatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
            : base(p_PCDMIS, i_nCommandIndex, i_nCommandCount)
        {
        }

        public override void WriteData(Object Command, XMLDataBaseFile DBFile)
        {
            DBFile.WriteStartElement("AlignmentCmd");

            Object AlignmentCmd = PCDMIS.GetProperty(Command, "AlignmentCommand");
            // When the command runs more than once and has an ID, GetLoopedID adds the run index,
            // so ID "A1" on run 3 of 5 becomes "A1[3]".
            String sAlignID = GetLoopedID(Command, "ID");
            DBFile.WriteAttributeString("AlignmentID", sAlignID);

            Console.WriteLine("Writing Alignment " + sAlignID);
            Console.WriteLine("Writing MachineToPart Matrix");
            // The order of these calls sets the order of the child elements in the file.
            this.WriteMatrix(DBFile, AlignmentCmd, "MachineToPartMatrix");

            Console.WriteLine("Writing CadToPart Matrix");
            this.WriteMatrix(DBFile, AlignmentCmd, "CadToPartMatrix");

            DBFile.WriteEndElement();
        }

        private void WriteMatrix(XMLDataBaseFile DBFile, Object AlignmentCmd, String MatrixName)
        {
            // Both matrices share one layout, so only the property name differs between the two
            // calls.
            Object MatrixData = PCDMIS.GetProperty(AlignmentCmd, MatrixName);

            DBFile.WriteStartElement(MatrixName);
            WriteAxisData(DBFile, MatrixData, "PrimaryAxis");
            WriteAxisData(DBFile, MatrixData, "SecondaryAxis");
            WriteAxisData(DBFile, MatrixData, "TertiaryAxis");
            WriteOffsetData(DBFile, MatrixData);
            DBFile.WriteEndElement();
        }

        private void WriteAxisData(XMLDataBaseFile DBFile, Object MachineToPartsMatrix, String AxisName)
        {
            Object AxisData = PCDMIS.GetProperty(MachineToPartsMatrix, AxisName);
            DBFile.WriteStartElement(AxisName);
            // Invariant culture keeps the decimal point as '.', whatever the machine's locale, so
            // 0.5 is written as "0.5" and never "0,5".
            DBFile.WriteAttributeString("I", Convert.ToString(PCDMIS.GetProperty(AxisData, "I"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("J", Convert.ToString(PCDMIS.GetProperty(AxisData, "J"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("K", Convert.ToString(PCDMIS.GetProperty(AxisData, "K"), CultureInfo.InvariantCulture));
            DBFile.WriteEndElement();
        }

        private void WriteOffsetData(XMLDataBaseFile DBFile, Object MachineToPartsMatrix)
        {
            // Unlike the axes, the offset is a point, so its components are read as X/Y/Z rather
            // than I/J/K.
            Object AxisData = PCDMIS.GetProperty(MachineToPartsMatrix, "Offset");
            DBFile.WriteStartElement("Offset");
            DBFile.WriteAttributeString("X", Convert.ToString(PCDMIS.GetProperty(AxisData, "X"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("Y", Convert.ToString(PCDMIS.GetProperty(AxisData, "Y"), CultureInfo.InvariantCulture));
            DBFile.WriteAttributeString("Z", Convert.ToString(PCDMIS.GetProperty(AxisData, "Z"), CultureInfo.InvariantCulture));
            DBFile.WriteEndElement();
        }
    }
}
