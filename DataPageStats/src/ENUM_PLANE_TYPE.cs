public enum ENUM_PLANE_TYPE
{
    /// <summary>
    /// The axis signs in the notes are as given by the interface and are not symmetric for X.
    /// </summary>
    PLANE_TOP = 0,          //!< Top plane (Z+)
    PLANE_RIGHT = 1,        //!< Right plane (X-)
    PLANE_BACK = 2,         //!< Back plane (Y+)
    PLANE_BOTTOM = 3,       //!< Bottom plane (Z-)
    PLANE_LEFT = 4,         //!< Left plane (X+)
    PLANE_FRONT = 5,        //!< Front plane (Y-)
};
