/*
 * Keeps the program's settings in one lazily created instance, read from an XML file beside the
 * executing assembly and written back to it from the setters. Each setter stores its field and
 * calls SendPropertyChanged. That method saves the whole file before raising PropertyChanged, so a
 * listener sees a value that is already on disk; IsBusy alone skips the save. Load and Save agree
 * on one shape: an element per setting, named like the property, with the text in a Value
 * attribute. WriteLog hands each message to OnWriteLog subscribers and then appends it, under a
 * lock, to a log file in the same folder.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace PCDMISXMLSTATSTODATABASE
{
    /// <summary>
    /// Singleton holding the settings read from GlobalSettings.xml, which sits next to the
    /// program. Every change of a setting is written back to that file.
    /// </summary>
    public class GlobalSettings : INotifyPropertyChanged
    {
        public delegate void WriteLogEvent(string log);

        /// <summary>
        /// Raised by WriteLog before the file append; a handler that throws keeps the line out of
        /// the log file.
        /// </summary>
        public event WriteLogEvent OnWriteLog;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Save runs first and is not caught: if the file can't be written, the exception leaves
        /// the setter with the field already changed and PropertyChanged not raised.
        /// </summary>
        private void SendPropertyChanged(string propertyName)
        {
            // IsBusy is the state of the running check, not a setting.
            if (propertyName != "IsBusy")
            {
                this.Save();
            }
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Singleton
        /// <summary>
        /// The first access runs the constructor and so reads the settings file; later accesses
        /// return that same instance.
        /// </summary>
        public static GlobalSettings Current
        {
            get
            {
                if (_current == null)
                {
                    _current = new GlobalSettings();
                }
                return _current;
            }
        }
        private static GlobalSettings _current;
        #endregion

        private bool _showMainWindow = true;
        private bool _autoCheck = true;
        private bool _isBusy;
        private string _pathToMonitor;
        private string _pathOfDisposition;
        private FileDispositionTypes _fileDisposition = FileDispositionTypes.MoveToDirectory;
        private string _renameExtension = ".done";
        /// <summary>
        /// These are the defaults kept when the file or an element is missing; CheckInterval 1 with
        /// Minutes gives one minute.
        /// </summary>
        private int _checkInterval = 1;
        private IntervalUnits _checkIntervalUnit = IntervalUnits.Minutes;
        private DBHandler.DPDatabaseOption _databaseOption = new DBHandler.DPDatabaseOption();
        /// <summary>
        /// Serializes appends from WriteLog calls made on different threads of this process.
        /// </summary>
        private readonly object _logLock = new object();

        private GlobalSettings()
        {
            // Defaults are set before Load, so a file without PathToMonitor or PathOfDisposition
            // leaves these folders beside the program.
            _pathToMonitor = Path.Combine(this.CurrentDirectory, "DirectoryForStatsFiles");
            _pathOfDisposition = Path.Combine(this.CurrentDirectory, "ProcessedStatsFiles");
            this.Load();
        }

        /// <summary>
        /// Each setting is an element with a Value attribute under the root. A missing file or
        /// element keeps the default; a read error is written to the log.
        /// </summary>
        private void Load()
        {
            // One catch covers all reads, so a bad value stops loading there. With CheckInterval
            // "abc", int.Parse throws: the settings up to RenameExtension keep the file's values,
            // and CheckInterval, CheckIntervalUnit, DatabaseType and ConnectionPara keep their
            // defaults.
            try
            {
                if (File.Exists(this.GlobalSettingsFileName))
                {
                    XElement root = XDocument.Load(this.GlobalSettingsFileName).Root;
                    // Defaults go in as text so one parse serves both cases; Save writes bools as
                    // "true" or "false", which bool.Parse reads back.
                    _showMainWindow = bool.Parse(ReadValue(root, "ShowMainWindow", _showMainWindow.ToString()));
                    _autoCheck = bool.Parse(ReadValue(root, "AutoCheck", _autoCheck.ToString()));
                    _pathToMonitor = ReadValue(root, "PathToMonitor", _pathToMonitor);
                    _pathOfDisposition = ReadValue(root, "PathOfDisposition", _pathOfDisposition);
                    // Enum.Parse matches the member name as Save writes it, case-sensitively; an
                    // unknown name throws and ends loading as above.
                    _fileDisposition = (FileDispositionTypes)Enum.Parse(typeof(FileDispositionTypes), ReadValue(root, "FileDisposition", _fileDisposition.ToString()));
                    _renameExtension = ReadValue(root, "RenameExtension", _renameExtension);
                    _checkInterval = int.Parse(ReadValue(root, "CheckInterval", _checkInterval.ToString()));
                    _checkIntervalUnit = (IntervalUnits)Enum.Parse(typeof(IntervalUnits), ReadValue(root, "CheckIntervalUnit", _checkIntervalUnit.ToString()));
                    _databaseOption.DatabaseType = (DBHandler.DPDatabaseType)Enum.Parse(typeof(DBHandler.DPDatabaseType), ReadValue(root, "DatabaseType", _databaseOption.DatabaseType.ToString()));
                    _databaseOption.ConnectionPara = ReadValue(root, "ConnectionPara", _databaseOption.ConnectionPara);
                }
            }
            catch (Exception e)
            {
                // During the first Current access nobody can have subscribed to OnWriteLog yet, so
                // a load error reaches only the log file.
                this.WriteLog(e.Message);
            }
        }

        private static string ReadValue(XElement root, string name, string defaultValue)
        {
            XElement element = root.Element(name);
            // An element present without a Value attribute also yields the default.
            if (element == null || element.Attribute("Value") == null)
            {
                return defaultValue;
            }
            return element.Attribute("Value").Value;
        }

        /// <summary>
        /// Writes every setting to GlobalSettings.xml; other elements of the file are kept.
        /// </summary>
        public void Save()
        {
            // The file is read again so elements unknown here survive. Its root is used whatever
            // its name, and malformed XML throws out of Save instead of being logged.
            XDocument document = File.Exists(this.GlobalSettingsFileName) ? XDocument.Load(this.GlobalSettingsFileName) : new XDocument(new XElement("GlobalSettings"));
            WriteValue(document.Root, "ShowMainWindow", _showMainWindow);
            WriteValue(document.Root, "AutoCheck", _autoCheck);
            WriteValue(document.Root, "PathToMonitor", _pathToMonitor);
            WriteValue(document.Root, "PathOfDisposition", _pathOfDisposition);
            WriteValue(document.Root, "FileDisposition", _fileDisposition);
            WriteValue(document.Root, "RenameExtension", _renameExtension);
            WriteValue(document.Root, "CheckInterval", _checkInterval);
            WriteValue(document.Root, "CheckIntervalUnit", _checkIntervalUnit);
            WriteValue(document.Root, "DatabaseType", _databaseOption.DatabaseType);
            WriteValue(document.Root, "ConnectionPara", _databaseOption.ConnectionPara);
            document.Save(this.GlobalSettingsFileName);
        }

        private static void WriteValue(XElement root, string name, object value)
        {
            XElement element = root.Element(name);
            if (element == null)
            {
                element = new XElement(name);
                root.Add(element);
            }
            // A null value removes the attribute, so a null path or ConnectionPara is saved as
            // absent and the next Load gives it the default.
            element.SetAttributeValue("Value", value);
        }

        /// <summary>
        /// Raises OnWriteLog and appends the line, with its time, to the log file beside the
        /// program.
        /// </summary>
        public void WriteLog(string log)
        {
            if (this.OnWriteLog != null)
            {
                this.OnWriteLog(log);
            }
            lock (_logLock)
            {
                // Each line is the local time to the second, year first, then a space and the
                // message.
                File.AppendAllText(this.LogFileName, String.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, log, Environment.NewLine));
            }
        }

        public String GlobalSettingsFileName
        {
            get { return Path.Combine(this.CurrentDirectory, "GlobalSettings.xml"); }
        }

        public String LogFileName
        {
            get { return Path.Combine(this.CurrentDirectory, "PCDMISXMLSTATSTODATABASE.log"); }
        }

        public String CurrentDirectory
        {
            // The folder of this assembly's file, not the working directory; it is recomputed on
            // every call.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        public bool ShowMainWindow
        {
            get { return _showMainWindow; }
            set { _showMainWindow = value; SendPropertyChanged("ShowMainWindow"); }
        }

        public bool AutoCheck
        {
            get { return _autoCheck; }
            set { _autoCheck = value; SendPropertyChanged("AutoCheck"); }
        }

        /// <summary>
        /// True while FilesProcessor works through the monitored folder.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            // SendPropertyChanged skips the save for this name, so IsBusy never reaches the file
            // and starts false at each run.
            set { _isBusy = value; SendPropertyChanged("IsBusy"); }
        }

        public string PathToMonitor
        {
            get { return _pathToMonitor; }
            set { _pathToMonitor = value; SendPropertyChanged("PathToMonitor"); }
        }

        public string PathOfDisposition
        {
            get { return _pathOfDisposition; }
            set { _pathOfDisposition = value; SendPropertyChanged("PathOfDisposition"); }
        }

        public FileDispositionTypes FileDisposition
        {
            get { return _fileDisposition; }
            set { _fileDisposition = value; SendPropertyChanged("FileDisposition"); }
        }

        /// <summary>
        /// The extension a processed file gets with RenameToExtension, such as ".done".
        /// </summary>
        public string RenameExtension
        {
            get { return _renameExtension; }
            set { _renameExtension = value; SendPropertyChanged("RenameExtension"); }
        }

        public int CheckInterval
        {
            get { return _checkInterval; }
            // No range check: zero or a negative count is stored and saved as given.
            set { _checkInterval = value; SendPropertyChanged("CheckInterval"); }
        }

        public IntervalUnits CheckIntervalUnit
        {
            get { return _checkIntervalUnit; }
            set { _checkIntervalUnit = value; SendPropertyChanged("CheckIntervalUnit"); }
        }

        public DBHandler.DPDatabaseOption DatabaseOption
        {
            // There is no setter, so changes to its members raise no PropertyChanged; they reach
            // the file at the next Save, whether called directly or by another setter.
            get { return _databaseOption; }
        }
    }
}
