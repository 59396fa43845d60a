// Stand-in of the spreadsheet program's automation assembly (a host program that can't run here),
// holding only what the report writer calls. It keeps the cells in memory and reads and writes
// workbooks as XML Spreadsheet 2003 files, which spreadsheet programs open; an empty file opens
// as a workbook with one empty sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1,
        xlShared = 2,
        xlExclusive = 3,
    }

    public interface Application
    {
        bool Visible { get; set; }
        bool DisplayAlerts { get; set; }
        Workbooks Workbooks { get; }
        Application Application { get; }
        Workbook ActiveWorkbook { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _workbooks;

        public ApplicationClass()
        {
            _workbooks = new Workbooks(this);
        }

        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get { return _workbooks; } }
        public Application Application { get { return this; } }
        public Workbook ActiveWorkbook { get; internal set; }

        public void Quit()
        {
            _workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly ApplicationClass _application;
        private readonly List<Workbook> _open = new List<Workbook>();

        internal Workbooks(ApplicationClass application)
        {
            _application = application;
        }

        public Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Only Filename is used; ReadOnly, Password and the other arguments that Excel honours
            // are ignored.
            Workbook book = new Workbook(this, (string)Filename);
            _open.Add(book);
            _application.ActiveWorkbook = book;
            return book;
        }

        /// <summary>
        /// Closes every workbook still open, without saving.
        /// </summary>
        public void Close()
        {
            foreach (Workbook book in _open.ToList())
            {
                book.Close(false, null, null);
            }
        }

        internal void Closed(Workbook book)
        {
            _open.Remove(book);
            if (_application.ActiveWorkbook == book)
            {
                _application.ActiveWorkbook = _open.LastOrDefault();
            }
        }
    }

    public class Workbook
    {
        internal static readonly XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
        private readonly Workbooks _owner;
        private readonly Sheets _sheets = new Sheets();
        private string _path;

        internal Workbook(Workbooks owner, string path)
        {
            _owner = owner;
            _path = path;
            if (new FileInfo(path).Length == 0)
            {
                _sheets.Items.Add(new Worksheet(_sheets, "Sheet1"));
                return;
            }
            foreach (XElement sheetElement in XElement.Load(path, LoadOptions.PreserveWhitespace).Elements(ss + "Worksheet"))
            {
                Worksheet sheet = new Worksheet(_sheets, (string)sheetElement.Attribute(ss + "Name"));
                int row = 0;
                foreach (XElement rowElement in sheetElement.Elements(ss + "Table").Elements(ss + "Row"))
                {
                    row = (int?)rowElement.Attribute(ss + "Index") ?? row + 1;
                    int column = 0;
                    foreach (XElement cell in rowElement.Elements(ss + "Cell"))
                    {
                        column = (int?)cell.Attribute(ss + "Index") ?? column + 1;
                        sheet.Cells[row, column] = (string)cell.Element(ss + "Data");
                    }
                }
                _sheets.Items.Add(sheet);
            }
        }

        public Sheets Sheets { get { return _sheets; } }
        public Sheets Worksheets { get { return _sheets; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // FileFormat, AccessMode and the other arguments are ignored: the file is always
            // written as XML Spreadsheet 2003, whatever format Excel would use.
            _path = (string)Filename;
            Save();
        }

        /// <summary>
        /// Saves to Filename, or to the workbook's own file, only when SaveChanges is true; the
        /// spreadsheet program asks otherwise, and its prompt is not answered here.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string)
                {
                    _path = (string)Filename;
                }
                Save();
            }
            _owner.Closed(this);
        }

        public void Save()
        {
            XElement workbook = new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                _sheets.Items.Select(sheet => new XElement(ss + "Worksheet", new XAttribute(ss + "Name", sheet.Name),
                    new XElement(ss + "Table", sheet.Cells.Rows.Select(row => new XElement(ss + "Row", new XAttribute(ss + "Index", row.Key),
                        row.Value.Select(cell => new XElement(ss + "Cell", new XAttribute(ss + "Index", cell.Key),
                            new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), cell.Value)))))))));
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), workbook).Save(_path);
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        /// <summary>
        /// One-based.
        /// </summary>
        public object get_Item(object Index)
        {
            // Only numeric indexes work here; Excel also takes a sheet name, which makes
            // Convert.ToInt32 throw.
            return Items[Convert.ToInt32(Index) - 1];
        }

        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public object this[object Index]
        {
            get { return get_Item(Index); }
        }
    }

    public class Worksheet
    {
        private readonly Sheets _sheets;

        internal Worksheet(Sheets sheets, string name)
        {
            _sheets = sheets;
            Name = name;
            Cells = new Range();
        }

        public string Name { get; set; }
        public Range Cells { get; private set; }

        /// <summary>
        /// Empty in this stub, so the active sheet does not change, unlike in Excel.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Puts a copy of this sheet, named "Name (2)", before Before or after After.
        /// </summary>
        public void Copy(object Before, object After)
        {
            Worksheet copy = new Worksheet(_sheets, Name + " (2)");
            foreach (var row in Cells.Rows)
            {
                foreach (var cell in row.Value)
                {
                    copy.Cells[row.Key, cell.Key] = cell.Value;
                }
            }
            // With neither Before nor After, the copy is appended to this workbook, whereas Excel
            // puts it in a new workbook.
            int index = _sheets.Items.Count;
            if (Before is Worksheet)
            {
                index = _sheets.Items.IndexOf((Worksheet)Before);
            }
            else if (After is Worksheet)
            {
                index = _sheets.Items.IndexOf((Worksheet)After) + 1;
            }
            _sheets.Items.Insert(index, copy);
        }
    }

    /// <summary>
    /// The cells of a sheet, addressed [row, column] from 1; values are kept as text.
    /// </summary>
    public class Range
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, string>> Rows = new SortedDictionary<int, SortedDictionary<int, string>>();

        /// <summary>
        /// Setter only, and every value is kept and saved as text, whereas Excel's Cells can be
        /// read back and store numbers as numbers.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            set
            {
                int rowIndex = Convert.ToInt32(RowIndex);
                if (!Rows.ContainsKey(rowIndex))
                {
                    Rows[rowIndex] = new SortedDictionary<int, string>();
                }
                Rows[rowIndex][Convert.ToInt32(ColumnIndex)] = value == null ? null : value.ToString();
            }
        }
    }
}
