public enum FDATA_DATASET
{
    /// <summary>
    /// FDATA_TARG shares the code 27 with FDATA_TARGET in the data type enum.
    /// </summary>
    FDATA_THEO = 2,         // Theo values
    FDATA_MEAS = 3,         // Meas values
    FDATA_TARG = 27,        // Current target values
    FDATA_ALL = 100,        // Target, Theo and Measured at once
};
