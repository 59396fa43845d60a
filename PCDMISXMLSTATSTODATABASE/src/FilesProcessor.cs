using System;
using System.IO;
using System.Linq;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;

namespace PCDMISXMLSTATSTODATABASE
{
    /// <summary>
    /// Imports the statistics files of the monitored folder into the database, on demand and
    /// every check interval while AutoCheck is on.
    /// </summary>
    static class FilesProcessor
    {
        private static readonly object _checkLock = new object();
        private static readonly System.Timers.Timer _timer = new System.Timers.Timer { AutoReset = false };

        /// <summary>
        /// Imports each XML file of the monitored folder with the part's CAD files written beside
        /// it, then moves, deletes or renames the file as set. A file that fails is recorded in
        /// ExceptionHandler and left where it is; the next one still goes on.
        /// </summary>
        public static void ProcessXMLFilesInCurrentDirectory()
        {
            GlobalSettings settings = GlobalSettings.Current;
            lock (_checkLock)
            {
                settings.IsBusy = true;
                try
                {
                    foreach (string file in Directory.GetFiles(settings.PathToMonitor).Where(f => Path.GetExtension(f).Equals(".xml", StringComparison.OrdinalIgnoreCase)))
                    {
                        // A new processor for each file, so rows left pending by a failed file are
                        // not submitted with the next one.
                        XMLFileProcessor processor = new XMLFileProcessor();
                        try
                        {
                            settings.WriteLog("Processing " + file);
                            processor.ProcessXMLFile(file);
                            string cadFile = Path.Combine(Path.GetDirectoryName(file), processor.Part.Part_Name);
                            processor.ProcessSolidCadFile(cadFile + ".xamlsolid");
                            processor.ProcessWireframeCadFile(cadFile + ".xamlwireframe");
                            DisposeFile(file, settings);
                        }
                        catch (Exception ex)
                        {
                            ExceptionHandler.ThrowException(new Exception(Path.GetFileName(file) + ": " + ex.Message, ex));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ThrowException(ex);
                }
                finally
                {
                    settings.IsBusy = false;
                }
            }
        }

        private static void DisposeFile(string file, GlobalSettings settings)
        {
            switch (settings.FileDisposition)
            {
                case FileDispositionTypes.MoveToDirectory:
                    Directory.CreateDirectory(settings.PathOfDisposition);
                    File.Move(file, Path.Combine(settings.PathOfDisposition, Path.GetFileName(file)));
                    break;
                case FileDispositionTypes.Delete:
                    File.Delete(file);
                    break;
                case FileDispositionTypes.RenameToExtension:
                    File.Move(file, Path.ChangeExtension(file, settings.RenameExtension));
                    break;
            }
        }

        /// <summary>
        /// Starts the timer that runs the check every interval while AutoCheck is on; the interval
        /// is read again for each wait.
        /// </summary>
        public static void StartAutoCheck()
        {
            _timer.Elapsed += (sender, e) =>
            {
                if (GlobalSettings.Current.AutoCheck)
                {
                    ProcessXMLFilesInCurrentDirectory();
                }
                StartTimer();
            };
            StartTimer();
        }

        private static void StartTimer()
        {
            GlobalSettings settings = GlobalSettings.Current;
            TimeSpan interval = settings.CheckIntervalUnit == IntervalUnits.Seconds ? TimeSpan.FromSeconds(settings.CheckInterval)
                : settings.CheckIntervalUnit == IntervalUnits.Minutes ? TimeSpan.FromMinutes(settings.CheckInterval)
                : TimeSpan.FromHours(settings.CheckInterval);
            _timer.Interval = interval.TotalMilliseconds;
            _timer.Start();
        }
    }
}
