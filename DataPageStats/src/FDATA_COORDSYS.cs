public enum FDATA_COORDSYS
{
    /// <summary>
    /// Numbers are interface codes and must not be renumbered.
    /// </summary>
    FDATA_POLAR = 4,        // Polar coordinates
    FDATA_CAD = 5,          // CAD coordinates
    FDATA_PARTMM3 = 10,     // Part coordinates in mm
    FDATA_MACHINE = 11,     // Machine coordinates
    FDATA_PART = 13,        // Part coordinates

};
