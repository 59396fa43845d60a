/*
 * Declares two enums: three ways to dispose of a file, and the seconds, minutes or hours units for
 * an interval.
 */
namespace PCDMISXMLSTATSTODATABASE
{
    [Net.DalbeTor.SOLLETIX.Datapage.HelperLib.DoNotObfuscate]
    public enum FileDispositionTypes
    {
        /// <summary>
        /// Value zero, so an unassigned field of this type defaults to MoveToDirectory.
        /// </summary>
        MoveToDirectory,
        Delete,
        RenameToExtension,
    }

    [Net.DalbeTor.SOLLETIX.Datapage.HelperLib.DoNotObfuscate]
    public enum IntervalUnits
    {
        /// <summary>
        /// Value zero, so an unassigned field of this type defaults to Seconds.
        /// </summary>
        Seconds,
        Minutes,
        Hours,
    }

}
