using System;

namespace DataPageStats
{
    /// <summary>
    /// This is the most basic command object of the API.
    /// This object writes nothing, but is the base input into
    /// the XML database file.
    /// </summary>
    partial class StatCommand
    {
        /// <summary>
        /// This is the most important part, and it is the factory.
        /// Without this, command objects that require specific unique
        /// information would similarly be created with incorrect/inaccurate
        /// information.
        /// </summary>
        /// <param name="p_PCDMIS"></param>
        /// <param name="Command"></param>
        /// <param name="iCommandType"></param>
        /// <param name="i_iCommandIndex"></param>
        /// <param name="i_iCommandCount"></param>
        /// <returns></returns>
        static public StatCommand CreateStatCommand(PCDMISAutomation p_PCDMIS, object Command, int iCommandType, int i_iCommandIndex, int i_iCommandCount)
        {
            // Types not listed below fall back to the base StatCommand, which writes nothing, so
            // new types need a case here.
            switch (iCommandType)
            {
                case (int)CommandTypes.START_ALIGN:
                    // Only the starting alignment receives the command object at construction; the
                    // others get it later through WriteData.
                    return new StartingAlignStatCommand(p_PCDMIS, Command, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.RECALL_ALIGN:
                    return new RecallBasedAlignmentCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.FEATURE_CONTROL_FRAME:
                    return new FeatureControlFrameStatCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.TRACEFIELD:
                    return new TraceFieldStatCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.DIMENSION_START_LOCATION:
                case (int)CommandTypes.DIMENSION_X_LOCATION:
                case (int)CommandTypes.DIMENSION_Y_LOCATION:
                case (int)CommandTypes.DIMENSION_Z_LOCATION:
                case (int)CommandTypes.DIMENSION_D_LOCATION:
                case (int)CommandTypes.DIMENSION_R_LOCATION:
                case (int)CommandTypes.DIMENSION_A_LOCATION:
                case (int)CommandTypes.DIMENSION_T_LOCATION:
                case (int)CommandTypes.DIMENSION_PR_LOCATION:
                case (int)CommandTypes.DIMENSION_PA_LOCATION:
                case (int)CommandTypes.DIMENSION_V_LOCATION:
                case (int)CommandTypes.DIMENSION_L_LOCATION:
                case (int)CommandTypes.DIMENSION_PD_LOCATION:
                case (int)CommandTypes.DIMENSION_RT_LOCATION:
                case (int)CommandTypes.DIMENSION_S_LOCATION:
                case (int)CommandTypes.DIMENSION_RS_LOCATION:
                case (int)CommandTypes.DIMENSION_H_LOCATION:
                    return new DimensionCommandLocation(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.DIMENSION_STRAIGHTNESS:
                case (int)CommandTypes.DIMENSION_CIRCULARITY:
                case (int)CommandTypes.DIMENSION_FLATNESS:
                case (int)CommandTypes.DIMENSION_PERPENDICULARITY:
                case (int)CommandTypes.DIMENSION_PARALLELISM:
                case (int)CommandTypes.DIMENSION_PROFILE_SURFACE:
                case (int)CommandTypes.DIMENSION_3D_DISTANCE:
                case (int)CommandTypes.DIMENSION_2D_DISTANCE:
                case (int)CommandTypes.DIMENSION_3D_ANGLE:
                case (int)CommandTypes.DIMENSION_2D_ANGLE:
                case (int)CommandTypes.DIMENSION_TOTAL_RUNOUT:
                case (int)CommandTypes.DIMENSION_CONCENTRICITY:
                case (int)CommandTypes.DIMENSION_ANGULARITY:
                case (int)CommandTypes.DIMENSION_KEYIN:
                case (int)CommandTypes.DIMENSION_COAXIALITY:
                case (int)CommandTypes.DIMENSION_SYMMETRY:
                case (int)CommandTypes.DIMENSION_CYLINDRICITY:
                case (int)CommandTypes.DIMENSION_CIRCULAR_RUNOUT:
                case (int)CommandTypes.DIMENSION_PROFILE_LINE:
                    return new DimensionCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
                case (int)CommandTypes.DIMENSION_TRUE_START_POSITION:
                case (int)CommandTypes.DIMENSION_TRUE_X_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_Y_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_Z_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_DD_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_DF_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_PR_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_PA_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_DIAM_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_LD_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_WD_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_LF_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_WF_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_D1_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_D2_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_D3_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_FLATNESS_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_ROUNDNESS_LOCATION:
                case (int)CommandTypes.DIMENSION_TRUE_STRAIGHTNESS_LOCATION:
                    return new DimensionTrueLocationCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
            }
            //Else just return a datacommand
            return new StatCommand(p_PCDMIS, i_iCommandIndex, i_iCommandCount);
        }

        /// <summary>
        /// Initializer used by most commands simple so that they set
        /// their relevant required data fields
        /// </summary>
        /// <param name="p_PCDMIS">Parent object</param>
        /// <param name="i_nCommandIndex">Index of this command in the chain of DMISmax programming</param>
        /// <param name="i_nCommandCount">Total Command count in the looped command.</param>
        public StatCommand(PCDMISAutomation p_PCDMIS, int i_nCommandIndex, int i_nCommandCount)
        {
            // Kept so derived commands can reach the COM helpers and know their looped position.
            PCDMIS = p_PCDMIS;
            m_nCommandIndex = i_nCommandIndex;
            m_nCommandCount = i_nCommandCount;
        }
        /// <summary>
        /// Virtual function to be overwritten if the child class
        /// requires any writing in any type.
        /// </summary>
        /// <param name="Command"></param>
        /// <param name="DBFile"></param>
        public virtual void WriteData(object Command, XMLDataBaseFile DBFile)
        {
            //Nothing to write, so keep blank
        }
    }
}
