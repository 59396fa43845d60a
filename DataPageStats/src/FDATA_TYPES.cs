/// <summary>
/// Gives names to fixed integer codes for kinds of feature data, such as centroid, vector,
/// diameter, and probe or scan settings. Every member has an explicit value, so moving members
/// changes nothing, but editing a number changes which code a name stands for. The values ascend
/// with gaps up to 80, then jump to 2000 for FDATA_WIDTH, FDATA_MAJOR_AXIS and FDATA_SLOT_VECTOR.
/// FDATA_TARGET has the same value, 27, as FDATA_TARG in FDATA_DATASET, but the two enums are
/// separate types.
/// </summary>
public enum FDATA_TYPES
{
    FDATA_CENTROID = 0,     // Centroid coordinates (x, y, z)
    FDATA_VECTOR = 1,       // Vector coordinates (i, j, k)
    FDATA_DIAMETER = 6,     // Diameter (D)
    FDATA_STARTPOINT = 7,
    FDATA_MIDPOINT = 8,
    FDATA_ENDPOINT = 9,
    FDATA_LENGTH = 14,
    FDATA_MINOR_AXIS = 15,
    FDATA_ANGLE = 16,
    FDATA_DEVIATION = 18,
    FDATA_SURFACE_VECTOR = 19,
    FDATA_THICKNESS = 21,
    FDATA_SPACER = 23,
    FDATA_INDENT = 24,
    FDATA_AUTO_MOVE_DISTANCE = 25,
    FDATA_DEPTH = 26,
    FDATA_TARGET = 27,
    FDATA_ANGLE_VECTOR = 29,
    FDATA_PUNCH_VECTOR = 31,
    FDATA_PIN_VECTOR = 33,
    FDATA_PIN_DIAMETER = 35,
    FDATA_REPORT_VECTOR = 36,
    FDATA_REPORT_SURF_VECTOR = 38,
    FDATA_HEIGHT = 40,
    FDATA_MEASURE_VECTOR = 41,
    FDATA_UPDATE_VECTOR = 43,
    FDATA_SNAP_CENTROID = 45,
    FDATA_ANALOG_DEVIATIONS = 46,
    FDATA_CORNER_RADIUS = 47,
    FDATA_AB_ANGLES = 48,
    FDATA_ORG_HIT_VECTOR = 49,
    FDATA_ANGLE2 = 53,
    FDATA_CORNER_VECTOR2 = 58,
    FDATA_CORNER_VECTOR3 = 60,
    FDATA_INDENT2 = 62,
    FDATA_INDENT3 = 63,
    FDATA_OFFSET = 64,
    FDATA_TIPRADIUS = 65,
    FDATA_ROTAB_ANGLE = 66,
    FDATA_SURFACEVECTOR2 = 67,
    FDATA_SURFACEVECTOR2NONORM = 68,
    FDATA_FOCUS1 = 69,
    FDATA_FOCUS2 = 70,
    FDATA_VERTEX = 71,
    FDATA_SCANSEG_START = 72,
    FDATA_SCANSEG_END = 73,
    FDATA_MANSCAN_INCR_DIST = 74,
    FDATA_MANSCAN_INCR_TIME = 75,
    FDATA_WIDTH2 = 76,
    FDATA_MIN_CIRC_SCAN_INIT = 77,
    FDATA_MIN_CIRC_SCAN_DOWN = 78,
    FDATA_FLUSH = 79,
    FDATA_GAP2 = 80,
    FDATA_WIDTH = 2000,
    FDATA_MAJOR_AXIS = 2001,
    FDATA_SLOT_VECTOR = 2002,
};
