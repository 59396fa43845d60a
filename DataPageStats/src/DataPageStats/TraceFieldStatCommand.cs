using System;

namespace DataPageStats
{
    /// <summary>
    /// Mostly important command object, as it is what triggers the commands to call back into
    /// batchmeasure.  The TraceFEild command is written referencing the inner engine of the
    /// Command object and writing the relevant information out to the XML file in a relevant manner.
    /// </summary>
    class TraceFieldStatCommand : StatCommand
    {
        /// <summary>
        /// Initializer which calls base constructor
        /// </summary>
        /// <param name="p_PCDMIS">Parent Wrapper Object</param>
        public TraceFieldStatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
            : base(p_PCDMIS, i_nCommandIndex, i_nCommandCount)
        {
        }
        /// <summary>
        /// Overwritten write function, which writes the
        /// tracefield information.
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="DBFile"></param>
        public override void WriteData(object Command, XMLDataBaseFile DBFile)
        {
            // Each traced field becomes one empty element holding name and value attributes.
            DBFile.WriteStartElement("TraceFieldCmd");
            //Write tracefield attributes
            Console.WriteLine("Writing out Tracefield Data");
            // The data sits on an inner trace field object, not on the command itself.
            object ReferencedTraceFieldCommand = PCDMIS.GetProperty(Command, "TraceFieldCommand");
            DBFile.WriteAttributeString("Name", GetLoopedID(ReferencedTraceFieldCommand, "Name"));
            DBFile.WriteAttributeString("Value", PCDMIS.GetProperty(ReferencedTraceFieldCommand, "Value").ToString());

            DBFile.WriteEndElement();
        }
    }
}
