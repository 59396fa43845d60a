using System;


namespace DataPageStats
{
    /// <summary>
    /// This is the most basic command object of the API.
    /// This object writes nothing, but is the base input into
    /// the XML database file.
    /// Base for the per-command writers. m_nCommandIndex and m_nCommandCount place this run of the
    /// command within a repeated execution. This base WriteData writes nothing, so commands of
    /// unhandled types are skipped.
    /// </summary>
    class StatCommand
    {
        protected PCDMISAutomation PCDMIS;
        /// <summary>
        /// Static so the ID saved while handling a start-block command is still there when later
        /// dimension commands are handled by other instances.
        /// </summary>
        protected static String m_LastDimId;
        protected static String m_LastFeatId;
        /// <summary>
        /// Both are replaced by the constructor. A count above 1 is what marks the command as
        /// looped.
        /// </summary>
        protected int m_nCommandIndex = 1;
        protected int m_nCommandCount = 1;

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
            this.m_nCommandIndex = i_nCommandIndex;
            this.m_nCommandCount = i_nCommandCount;
        }

        /// <summary>
        /// Returns the property text, with the one-based run index appended when looped. Example:
        /// ID "DIM1" with count 3 and index 2 gives "DIM1[2]". An empty ID is returned unchanged so
        /// callers can tell it is missing.
        /// </summary>
        protected string GetLoopedID(object Command, string Property)
        {
            string sCommandID = PCDMIS.GetProperty(Command, Property).ToString();

            // If we're in a loop (i.e. have more than 1) 
            // and we have a command ID AND
            //  we're looping through commands -> Stick the index on
            if (m_nCommandCount > 1 && sCommandID.Length > 0)
            {
                sCommandID = sCommandID + "[" + this.m_nCommandIndex + "]";
            }


            return sCommandID; ;
        }

        // Factory class to give us back the proper type of command stat. 
        /// <summary>
        /// This is the most important part, and it is the factory.
        /// Without this, command objects that require specific unique
        /// information would similarly be created with incorrect/inaccurate
        /// information.
        /// </summary>
        public static StatCommand CreateStatCommand(PCDMISAutomation PCDMIS, object Command, int CommandType, int i_nCommandIndex, int i_nCommandCount)
        {
            // An integer that matches no listed case falls through to the default branch.
            CommandTypes Type = (CommandTypes)CommandType;
            StatCommand newStat;

            switch (Type)
            {
                // We've got a 1-D or 2-D or 3-D Dimension
                case CommandTypes.DIMENSION_START_LOCATION:
                case CommandTypes.DIMENSION_2D_ANGLE: // Angle
                case CommandTypes.DIMENSION_2D_DISTANCE: // Distance
                case CommandTypes.DIMENSION_3D_ANGLE: // Angle
                case CommandTypes.DIMENSION_3D_DISTANCE: // Distance
                case CommandTypes.DIMENSION_A_LOCATION:
                case CommandTypes.DIMENSION_ANGULARITY:
                case CommandTypes.DIMENSION_CIRCULAR_RUNOUT:
                case CommandTypes.DIMENSION_CIRCULARITY:
                case CommandTypes.DIMENSION_COAXIALITY:
                case CommandTypes.DIMENSION_CONCENTRICITY:
                case CommandTypes.DIMENSION_CYLINDRICITY:
                case CommandTypes.DIMENSION_D_LOCATION:
                case CommandTypes.DIMENSION_FLATNESS:
                case CommandTypes.DIMENSION_H_LOCATION:
                case CommandTypes.DIMENSION_KEYIN:
                case CommandTypes.DIMENSION_L_LOCATION:
                case CommandTypes.DIMENSION_PA_LOCATION:
                case CommandTypes.DIMENSION_PARALLELISM:
                case CommandTypes.DIMENSION_PD_LOCATION:
                case CommandTypes.DIMENSION_PERPENDICULARITY:
                case CommandTypes.DIMENSION_PR_LOCATION:
                case CommandTypes.DIMENSION_PROFILE_LINE:
                case CommandTypes.DIMENSION_PROFILE_SURFACE:
                case CommandTypes.DIMENSION_R_LOCATION:
                case CommandTypes.DIMENSION_RS_LOCATION:
                case CommandTypes.DIMENSION_RT_LOCATION:
                case CommandTypes.DIMENSION_S_LOCATION:
                case CommandTypes.DIMENSION_STRAIGHTNESS:
                case CommandTypes.DIMENSION_SYMMETRY:
                case CommandTypes.DIMENSION_T_LOCATION:
                case CommandTypes.DIMENSION_TOTAL_RUNOUT:
                case CommandTypes.DIMENSION_V_LOCATION:
                case CommandTypes.DIMENSION_X_LOCATION:
                case CommandTypes.DIMENSION_Y_LOCATION:
                case CommandTypes.DIMENSION_Z_LOCATION:
                case CommandTypes.DIMENSION_TRUE_ROUNDNESS_LOCATION:
                    {
                        newStat = new DimensionStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        break;
                    }


                // True-position types share the dimension writer. The two start types
                // (DIMENSION_START_LOCATION and DIMENSION_TRUE_START_POSITION) are only recorded
                // there as block starts and produce no element.
                case CommandTypes.DIMENSION_TRUE_START_POSITION:
                case CommandTypes.DIMENSION_TRUE_X_LOCATION:
                case CommandTypes.DIMENSION_TRUE_Y_LOCATION:
                case CommandTypes.DIMENSION_TRUE_Z_LOCATION:
                case CommandTypes.DIMENSION_TRUE_DD_LOCATION:
                case CommandTypes.DIMENSION_TRUE_DF_LOCATION:
                case CommandTypes.DIMENSION_TRUE_PR_LOCATION:
                case CommandTypes.DIMENSION_TRUE_PA_LOCATION:
                case CommandTypes.DIMENSION_TRUE_DIAM_LOCATION:
                case CommandTypes.DIMENSION_TRUE_LD_LOCATION:
                case CommandTypes.DIMENSION_TRUE_WD_LOCATION:
                case CommandTypes.DIMENSION_TRUE_LF_LOCATION:
                case CommandTypes.DIMENSION_TRUE_WF_LOCATION:
                case CommandTypes.DIMENSION_TRUE_D1_LOCATION:
                case CommandTypes.DIMENSION_TRUE_D2_LOCATION:
                case CommandTypes.DIMENSION_TRUE_D3_LOCATION:
                case CommandTypes.DIMENSION_TRUE_FLATNESS_LOCATION:
                case CommandTypes.DIMENSION_TRUE_STRAIGHTNESS_LOCATION:
                    {
                        newStat = new DimensionStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        break;
                    }

                case CommandTypes.TRACEFIELD:
                    {
                        newStat = new TraceFieldStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        break;
                    }

                case CommandTypes.START_ALIGN:
                case CommandTypes.RECALL_ALIGN:
                    {
                        newStat = new AlignmentStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        break;
                    }
                case CommandTypes.FEATURE_CONTROL_FRAME:
                    {
                        newStat = new FeatureControlFrameStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        break;
                    }

                // Anything with a non-zero Feature property is written as a feature. The property
                // must come back as a boxed int, or the cast throws.
                default:
                    {
                        // If it has a feature, we are working with a feature.
                        int nFeature = (int)PCDMIS.GetProperty(Command, "Feature");
                        if (nFeature != 0)
                        {
                            newStat = new FeatureStatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        }
                        else
                        {
                            // NOT a feature
                            newStat = new StatCommand(PCDMIS, i_nCommandIndex, i_nCommandCount);
                        }
               
                        break;
                    }
            }//end of switch

            return newStat;
        }

        // By default, we don't do anything.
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
