/// <summary>
/// All DataTypes and their static representations.
/// </summary>
public enum DataTypes
{
    NONE = 0,
    ID = 2,
    /// <summary>
    /// THEO_Y through THEO_K take the next values in order, so THEO_Y is 8 and THEO_K is 18; adding
    /// a member here would shift them.
    /// </summary>
    THEO_X = 7,
    THEO_Y,
    THEO_Z,
    THEO_SX,
    THEO_SY,
    THEO_SZ,
    THEO_EX,
    THEO_EY,
    THEO_EZ,
    THEO_I,
    THEO_J,
    THEO_K,
    MEAS_X = 22,
    MEAS_Y,
    MEAS_Z,
    SUMMARY_FEAT = 685,
    SUMMARY_AXIS = 690,
    SUMMARY_NOMINAL,
    SUMMARY_MEAS,
    SUMMARY_PLUSTOL = 777,
    SUMMARY_MINUSTOL = 778,
    /// <summary>
    /// Members below are not in numeric order, and each unassigned one is the previous member plus
    /// one, so LINE1_MINUSTOL is 649.
    /// </summary>
    LINE1_FEATNAME = 645,
    LINE1_NOMINAL,
    LINE1_MEAS,
    LINE1_PLUSTOL,
    LINE1_MINUSTOL,
    LINE2_FEATNAME = 657,
    LINE2_AXIS = 686,
    LINE2_NOMINAL = 687,
    LINE2_MEAS,
    LINE2_PLUSTOL = 693,
    LINE2_MINUSTOL,
    LINE3_FEATNAME = 668,
    GDT_SYMBOL = 708,
    LINE3_NOMINAL = 770,
    LINE3_MEAS,
    LINE3_PLUSTOL,
    LINE3_MINUSTOL

};
