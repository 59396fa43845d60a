/*
 * Gathers WPF helper types: a generic wrapper that pairs any object with a bindable selection
 * flag, a name spacer, a lazily filled list of placeholder tokens, an assembly information reader,
 * and a front end over DPSerializer and XamlReader. DPAssemblyInfo reads the entry assembly's
 * attributes, build date, location and version once, in its constructor, into a name/value
 * collection that later lookups read. The xamlserial methods save and load single objects as files
 * or XElements through DPSerializer. CloneObject chains SaveObjToXml, NamespaceDistribute and
 * LoadObjFromXml. The streaming part turns XAML text into elements and turns lists of Canvas pages
 * into fixed documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Animation;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Holds an arbitrary object next to a dependency property flag, so a binding can track
    /// selection while the wrapped object stays untouched.
    /// </summary>
    public class Selectable<T> : DependencyObject, ISelectable
    {
        /// <summary>
        /// Because a static field in a generic class exists once per closed type, each T registers
        /// its own IsSelected property with its own owner type. That keeps the same name from being
        /// registered twice. The default value is false.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
          DependencyProperty.Register("IsSelected", typeof(bool),
          typeof(Selectable<T>), new UIPropertyMetadata(false));

        /// <summary>
        /// Reads and writes go through GetValue and SetValue, so values set by bindings or styles
        /// and values set through this property are the same value.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// A plain field, not a dependency property, so replacing RefObject raises no change
        /// notification for bindings.
        /// </summary>
        T _refObject;
        public T RefObject
        {
            get { return _refObject; }
            set { _refObject = value; }
        }
    }

    public class CommonMethodsCollection
    {
        /// <summary>
        /// Converts whole name to name containing spaces.
        /// (ex. "JaneDoe") -> " Jane Doe"
        /// </summary>
        /// <param name="name"></param>
        static public string GetSpaceContainedName(string name)
        {
            // Starts as null and is built by string concatenation, so an empty name returns null
            // rather than an empty string. A null name throws at ToCharArray.
            string fullname = null;
            char[] chars = name.ToCharArray();
            foreach (char c in chars)
            {
                // Only ASCII capitals A to Z get a space in front of them, and the first character
                // is included. For example, "ABc" gives " ABc" with a space before A and before B,
                // and "abc" comes back unchanged.
                if (Regex.IsMatch(c.ToString(), "[A-Z]"))
                    fullname += " ";
                fullname += c;
            }
            return fullname;
        }
     }

    /// <summary>
    /// Holds the placeholder tokens that report text may contain. Each token is a string starting
    /// with "=". The string value is the token text, and it is not always the field name:
    /// CurrVarSetName is "=VariableSetName".
    /// </summary>
    public class DPExpressionEnum
    {
        /// <summary>
        /// Shared by every caller and filled on first read of Expressions.
        /// </summary>
        private static List<string> _expressions = new List<string>();
        /// <summary>
        /// Expression containing arguments list
        /// </summary>
        public static List<string> Expressions
        {
            get
            {
                // The list is filled only while it is empty. The getter hands out the live list
                // itself, so anything a caller adds or removes is seen by every later reader. A
                // list a caller has emptied is filled again on the next read.
                if (_expressions.Count == 0)
                {
                    // The add order fixes each token's index in the list: 16 entries, with
                    // PartName at index 0 and the five TransDate tokens at indexes 11 to 15.
                    _expressions.Add(PartName);
                    _expressions.Add(Operator);
                    _expressions.Add(Date);
                    _expressions.Add(Page);
                    _expressions.Add(Pages);
                    _expressions.Add(StartDate);
                    _expressions.Add(EndDate);
                    _expressions.Add(SelectedTransNumber);
                    _expressions.Add(TextReportType);
                    _expressions.Add(CurrVarSetName);
                    _expressions.Add(CurrQueryName);
                    _expressions.Add(TransactionDate1);
                    _expressions.Add(TransactionDate2);
                    _expressions.Add(TransactionDate3);
                    _expressions.Add(TransactionDate4);
                    _expressions.Add(TransactionDate5);
                }
                return _expressions;

            }
        }


        /// <summary>
        /// The Current Selected Part
        /// </summary>
        public const string PartName = "=PartName";
        /// <summary>
        /// The Curret Transaction's operator
        /// </summary>
        public const string Operator = "=Operator";
        /// <summary>
        /// The Current Transaction's Date. if the Czero then the Current Time
        /// </summary>
        public const string Date = "=Date";
        /// <summary>
        /// The Current Page No
        /// </summary>
        public const string Page = "=Page";
        /// <summary>
        /// The Total Pages
        /// </summary>
        public const string Pages = "=Pages";
        /// <summary>
        /// The Start Time 
        /// </summary>
        public const string StartDate = "=StartDate";
        /// <summary>
        /// The End Time
        /// </summary>
        public const string EndDate = "=EndDate";
        /// <summary>
        /// The Current Selected Transaction Number
        /// </summary>
        public const string SelectedTransNumber = "=SelectedTransNumber";
        /// <summary>
        /// Type of the Current TE Saved Report(Text Editer Report). It can be any one of the following enums(Properties, VarSet, Query...)
        /// </summary>
        public const string TextReportType = "=TextReportType";

        /// <summary>
        /// Current Selected Named VariableSet(MetBase,Probe,Part...)
        /// </summary>
        public const string CurrVarSetName = "=VariableSetName";

        /// <summary>
        /// The Current Selected Query Name(DepthMeasurement,Cylinder...)
        /// </summary>
        public const string CurrQueryName = "=QueryName";


        /// <summary>
        /// These five tokens differ only in the number in parentheses, from 1 to 5.
        /// </summary>
        public const string TransactionDate1 = "=TransDate(1)";
        public const string TransactionDate2 = "=TransDate(2)";
        public const string TransactionDate3 = "=TransDate(3)";
        public const string TransactionDate4 = "=TransDate(4)";
        public const string TransactionDate5 = "=TransDate(5)";
    }

    /// <summary>
    /// Gives access to the entry assembly's attributes as short-name/text pairs, plus the derived
    /// keys CodeBase, BuildDate, Location, Version and FullName.
    /// </summary>
    public class DPAssemblyInfo
    {
        #region Private
        string _EntryAssemblyName;
        string _CallingAssemblyName;
        string _ExecutingAssemblyName;
        System.Reflection.Assembly _EntryAssembly;
        System.Collections.Specialized.NameValueCollection _EntryAssemblyAttribCollection;
        /// <summary>
        /// Returned by GetObj when it is set.
        /// </summary>
        static DPAssemblyInfo _obj;

        /// <summary>
        /// When _obj is null, this builds a new instance. That reruns Init and reads every
        /// attribute again on each call.
        /// </summary>
        public static DPAssemblyInfo GetObj()
        {
            if (_obj == null)
                return new DPAssemblyInfo();
            else
                return _obj;
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Private, so instances come only from GetObj. Init fills the attribute snapshot before
        /// any lookup can run.
        /// </summary>
        DPAssemblyInfo()
        {
            Init();
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Keys are the short names made in AssemblyAttribs, such as "Title" or "Company", or the
        /// derived keys. NameValueCollection compares keys without regard to case by default. A
        /// missing key gives a placeholder rather than null: "Foo" returns &lt;Assembly:
        /// AssemblyFoo("")&gt;.
        /// </summary>
        public string EntryAssemblyAttrib(string strName)
        {
            if ((_EntryAssemblyAttribCollection[strName] == null))
            {
                return "<Assembly: Assembly" + strName + "(\"\")>";
            }
            return _EntryAssemblyAttribCollection[strName].ToString();
        }
        #endregion
        #region Private Method
        /// <summary>
        /// DateTime.MaxValue stands for "no file time". An assembly with no location and a failed
        /// file lookup both produce it, and AssemblyAttribs turns it into "(unknown)".
        /// </summary>
        System.DateTime AssemblyLastWriteTime(System.Reflection.Assembly a)
        {
            if (a.Location == null || a.Location == "")
            {
                return DateTime.MaxValue;
            }
            try
            {
                return System.IO.File.GetLastWriteTime(a.Location);
            }
            catch (Exception ex)
            {
                return DateTime.MaxValue;
            }
        }
        /// <summary>
        /// Reads the version as a date: Build is days after the parsed base date and Revision is
        /// seconds after midnight divided by two. For example, Revision 18000 adds 36000 seconds,
        /// which is 10 hours.
        /// </summary>
        System.DateTime AssemblyBuildDate(System.Reflection.Assembly a, bool ForceFileDate)
        {
            System.Version @ver = a.GetName().Version;
            System.DateTime @dt;
            if (ForceFileDate)
            {
                dt = AssemblyLastWriteTime(a);
            }
            else
            {
                System.DateTime @jan2k = System.DateTime.Parse("01/01/2000");
                dt = jan2k.AddDays(ver.Build).AddSeconds(ver.Revision * 2);
                // One hour is added when the computed moment falls in local daylight saving time
                // for that year.
                if (System.TimeZone.IsDaylightSavingTime(dt, System.TimeZone.CurrentTimeZone.GetDaylightChanges(dt.Year)))
                {
                    dt = dt.AddHours(1);
                }
                // The file write time replaces the version date when the computed date is in the
                // future, when Build is below 730 (fewer than 730 days after the base), or when
                // Revision is 0.
                if (dt > System.DateTime.Now || ver.Build < 730 || ver.Revision == 0)
                {
                    dt = AssemblyLastWriteTime(a);
                }
            }
            return dt;
        }
        /// <summary>
        /// Same calculation as the private overload, applied to the assembly chosen in Init.
        /// </summary>
        public System.DateTime AssemblyBuildDate(bool ForceFileDate)
        {
            System.Version @ver = _EntryAssembly.GetName().Version;
            System.DateTime @dt;
            if (ForceFileDate)
            {
                dt = AssemblyLastWriteTime(_EntryAssembly);
            }
            else
            {
                System.DateTime @jan2k = DateTime.Parse("01/01/2000");
                dt = jan2k.AddDays(ver.Build).AddSeconds(ver.Revision * 2);
                if (System.TimeZone.IsDaylightSavingTime(dt, System.TimeZone.CurrentTimeZone.GetDaylightChanges(dt.Year)))
                {
                    dt = dt.AddHours(1);
                }
                if (dt > System.DateTime.Now || ver.Build < 730 || ver.Revision == 0)
                {
                    dt = AssemblyLastWriteTime(_EntryAssembly);
                }
            }
            return dt;
        }
        /// <summary>
        /// Builds the name/value snapshot. Attribute entries come first, then the CodeBase,
        /// BuildDate, Location, Version and FullName entries.
        /// </summary>
        System.Collections.Specialized.NameValueCollection AssemblyAttribs(System.Reflection.Assembly a)
        {
            string t;
            string n;
            string v;
            System.Collections.Specialized.NameValueCollection @col = new System.Collections.Specialized.NameValueCollection();
            // Extracts the short name from a full type name. The match starts at the first dot
            // where the rest of the name ends in "Attribute".
            // "System.Reflection.AssemblyTitleAttribute" yields "Title", and
            // "System.Diagnostics.DebuggableAttribute" yields "Debuggable".
            System.Text.RegularExpressions.Regex rxType = new System.Text.RegularExpressions.Regex("(\\.Assembly|\\.)(?<Name>[^.]*)Attribute$", (System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            foreach (object att in a.GetCustomAttributes(false))
            {
                t = att.GetType().ToString();
                n = rxType.Match(t).Groups["Name"].ToString();
                v = "";
                // Matches on the full type name. Each listed attribute contributes its main
                // property as text, and any other attribute stores its own full type name as the
                // value.
                switch (t)
                {
                    case "System.CLSCompliantAttribute":
                        v = ((System.CLSCompliantAttribute)att).IsCompliant.ToString();
                        break;
                    case "System.Diagnostics.DebuggableAttribute":
                        v = ((System.Diagnostics.DebuggableAttribute)att).IsJITTrackingEnabled.ToString();
                        break;
                    case "System.Reflection.AssemblyCompanyAttribute":
                        v = ((System.Reflection.AssemblyCompanyAttribute)att).Company.ToString();
                        break;
                    case "System.Reflection.AssemblyConfigurationAttribute":
                        v = ((System.Reflection.AssemblyConfigurationAttribute)att).Configuration.ToString();
                        break;
                    case "System.Reflection.AssemblyCopyrightAttribute":
                        v = ((System.Reflection.AssemblyCopyrightAttribute)att).Copyright.ToString();
                        break;
                    case "System.Reflection.AssemblyDefaultAliasAttribute":
                        v = ((System.Reflection.AssemblyDefaultAliasAttribute)att).DefaultAlias.ToString();
                        break;
                    case "System.Reflection.AssemblyDelaySignAttribute":
                        v = ((System.Reflection.AssemblyDelaySignAttribute)att).DelaySign.ToString();
                        break;
                    case "System.Reflection.AssemblyDescriptionAttribute":
                        v = ((System.Reflection.AssemblyDescriptionAttribute)att).Description.ToString();
                        break;
                    case "System.Reflection.AssemblyInformationalVersionAttribute":
                        v = ((System.Reflection.AssemblyInformationalVersionAttribute)att).InformationalVersion.ToString();
                        break;
                    case "System.Reflection.AssemblyKeyFileAttribute":
                        v = ((System.Reflection.AssemblyKeyFileAttribute)att).KeyFile.ToString();
                        break;
                    case "System.Reflection.AssemblyProductAttribute":
                        v = ((System.Reflection.AssemblyProductAttribute)att).Product.ToString();
                        break;
                    case "System.Reflection.AssemblyTrademarkAttribute":
                        v = ((System.Reflection.AssemblyTrademarkAttribute)att).Trademark.ToString();
                        break;
                    case "System.Reflection.AssemblyTitleAttribute":
                        v = ((System.Reflection.AssemblyTitleAttribute)att).Title.ToString();
                        break;
                    case "System.Resources.NeutralResourcesLanguageAttribute":
                        v = ((System.Resources.NeutralResourcesLanguageAttribute)att).CultureName.ToString();
                        break;
                    case "System.Resources.SatelliteContractVersionAttribute":
                        v = ((System.Resources.SatelliteContractVersionAttribute)att).Version.ToString();
                        break;
                    case "System.Runtime.InteropServices.ComCompatibleVersionAttribute":
                        System.Runtime.InteropServices.ComCompatibleVersionAttribute comAtt = (System.Runtime.InteropServices.ComCompatibleVersionAttribute)att;
                        v = comAtt.MajorVersion + "." + comAtt.MinorVersion + "." + comAtt.BuildNumber + "." + comAtt.RevisionNumber;
                        break;
                    case "System.Runtime.InteropServices.ComVisibleAttribute":
                        v = ((System.Runtime.InteropServices.ComVisibleAttribute)att).Value.ToString();
                        break;
                    case "System.Runtime.InteropServices.GuidAttribute":
                        v = ((System.Runtime.InteropServices.GuidAttribute)att).Value.ToString();
                        break;
                    case "System.Runtime.InteropServices.TypeLibVersionAttribute":
                        System.Runtime.InteropServices.TypeLibVersionAttribute tlbAtt = (System.Runtime.InteropServices.TypeLibVersionAttribute)att;
                        v = tlbAtt.MajorVersion + "." + tlbAtt.MinorVersion;
                        break;
                    case "System.Security.AllowPartiallyTrustedCallersAttribute":
                        v = "(Present)";
                        break;
                    default:
                        v = t;
                        break;
                }
                // When two attributes map to the same short name, only the first one returned by
                // GetCustomAttributes is kept.
                if (@col[n] == null)
                {
                    @col.Add(n, v);
                }
            }
            try
            {
                // These Add calls do not check for an existing key. On NameValueCollection, adding
                // to a key that is already present appends the new value after a comma.
                @col.Add("CodeBase", a.CodeBase.Replace("file:///", ""));
            }
            catch (System.NotSupportedException ex)
            {
                @col.Add("CodeBase", "(not supported)");
            }

            {
                // Uses the version-based date with file time as fallback. MaxValue here means
                // neither source gave a date.
                System.DateTime dtBuild = AssemblyBuildDate(a, false);
                if (dtBuild == System.DateTime.MaxValue)
                {
                    @col.Add("BuildDate", "(unknown)");
                }
                else
                {
                    // "hh" with "tt" gives a 12-hour clock with an AM/PM designator.
                    @col.Add("BuildDate", dtBuild.ToString("yyyy-MM-dd hh:mm tt"));
                }
                try
                {
                    @col.Add("Location", a.Location);
                }
                catch (System.NotSupportedException ex)
                {
                    @col.Add("Location", "(not supported)");
                }
                try
                {
                    // A version whose major and minor are both 0 is reported as "(unknown)"
                    // instead of "0.0.x.x".
                    if (a.GetName().Version.Major == 0 && a.GetName().Version.Minor == 0)
                    {
                        @col.Add("Version", "(unknown)");
                    }
                    else
                    {
                        @col.Add("Version", a.GetName().Version.ToString());
                    }
                }
                catch (System.Exception ex)
                {
                    @col.Add("Version", "(unknown)");
                }
                col.Add("FullName", a.FullName);
                return @col;
            }
        }
        void Init()
        {
            // GetEntryAssembly can return null, for example when the process did not start from a
            // managed executable. The executing assembly, which contains this class, is then used
            // instead.
            if (_EntryAssembly == null)
                _EntryAssembly = System.Reflection.Assembly.GetEntryAssembly();

            if (_EntryAssembly == null)
                _EntryAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            _ExecutingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            _CallingAssemblyName = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;

            // When there is no entry assembly, the call on its result throws. The catch leaves
            // _EntryAssemblyName null and lets construction continue.
            try
            {
                _EntryAssemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
            }
            catch (System.Exception ex)
            {
            }

            // The snapshot is taken once here. EntryAssemblyAttrib reads only this collection and
            // never reads the assembly again.
            _EntryAssemblyAttribCollection = AssemblyAttribs(_EntryAssembly);
        }
        #endregion
    }

    public class xamlserial
    {
        #region Xaml loading and saving
        /// <summary>
        /// Loads a saved report file and returns its first object.
        /// </summary>
        /// <param name="filename"></param>
        public object loadObjFromFile(string filename)
        {
            // Returns null when loading fails or yields no objects. Only the first loaded object
            // is returned, even when the file holds more.
            object obj = null;
            DPSerializer Serializer = new DPSerializer();
            Serializer.FileType = DPFileType.SavedReport;
            List<object> list = new List<object>();
            if (Serializer.Load(filename, list))
            {
                if (list.Count > 0)
                    obj = list[0];
            }
            return obj;
        }

        /// <summary>
        /// The serializer takes an array, so the single object is wrapped in a one-element array.
        /// SaveObjToXml uses the same shape.
        /// </summary>
        public void SaveObjToFile(string filename, object SaveObj)
        {
            DPSerializer Serializer = new DPSerializer();
            Serializer.FileType = DPFileType.SavedReport;
            object[] saveObject = new object[1];
            saveObject[0] = SaveObj;
            Serializer.Save(filename, saveObject);
        }

        /// <summary>
        /// Unlike the other methods here, FileType is left at its default. An entry that is null is
        /// treated like an empty result and gives null.
        /// </summary>
        public static object LoadObjFromXml(XElement SourceXml)
        {
            object obj = null;
            DPSerializer Serializer = new DPSerializer();
            List<object> list = new List<object>();
            if (Serializer.Load(SourceXml, list))
            {
                if (list.Count > 0 && list[0] != null)
                    obj = list[0];
            }
            return obj;
        }

        /// <summary>
        /// Builds the same shape as SaveObjToFile, but in memory. The root node is named after the
        /// file type's ToString text.
        /// </summary>
        public static XElement SaveObjToXml(object sourceObj)
        {
            DPSerializer Serializer = new DPSerializer();
            Serializer.FileType = DPFileType.SavedReport;
            Serializer.Mode = DPSerializeMode.Save;

            object[] saveObject = new object[1];
            saveObject[0] = sourceObj;

            XElement retXml;
            
            // The using block disposes the root node right after CreateXmlObj, including when that
            // call throws.
            using (DPSerializerNode dataRoot = new DPSerializerNode(Serializer, Serializer.FileType.ToString()))
                retXml = Serializer.CreateXmlObj(saveObject, dataRoot);

            return retXml;
        }

        /// <summary>
        /// Makes a copy by round-tripping through XML. The copy is a new object graph holding only
        /// what DPSerializer writes and reads back. Namespace distribution runs between save and
        /// load, the same step loadStreamObj applies before loading.
        /// </summary>
        public static object CloneObject(object sourceObj)
        {
            XElement objXml = xamlserial.SaveObjToXml(sourceObj);
            DPSerializer.NamespaceDistribute(objXml);
            return xamlserial.LoadObjFromXml(objXml);
        }

        public void SaveStrToFile(string xamlFilename, string str)
        {
            // The existing file is deleted first, so the append-mode writer below starts from an
            // empty file. This delete sits outside the try, so its exceptions bypass
            // ExceptionHandler.
            if (File.Exists(xamlFilename))
                File.Delete(xamlFilename);

            try
            {
                StreamWriter sr = new StreamWriter(xamlFilename, true);
                sr.Write(str);
                sr.Close();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
        }
        /// <summary>
        /// Loads a xaml file into an Animatable object.
        /// </summary>
        /// <param name="xamlFilename"></param>
        public Animatable LoadSolidXaml(string xamlFilename)
        {
            // Returns null when the file does not exist. The cast throws if the XAML root is not
            // an Animatable.
            Animatable objRef = null;
            if (File.Exists(xamlFilename))
            {
                string str = GetStrFromFile(xamlFilename);
                // str stays null when reading failed and control returns here, so no parse is
                // tried.
                if (str != null)
                {
                    objRef = (Animatable)System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StringReader(str)));
                }
            }
            return objRef;

        }

        /// <summary>
        /// The reader is closed only when ReadToEnd succeeds. str keeps null on any exception.
        /// </summary>
        public string GetStrFromFile(string xamlFilename)
        {
            string str = null;
            try
            {
                StreamReader sr = File.OpenText(xamlFilename);
                str = sr.ReadToEnd();
                sr.Close();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
            return str;
        }
        #endregion
        #region Streaming

        /// <summary>
        /// Reads the whole stream and closes the caller's reader. The presence of a Version
        /// attribute on the root chooses between the DPSerializer format and plain XAML.
        /// </summary>
        public FrameworkElement loadStreamObj(StreamReader xamlReader)
        {
            FrameworkElement element = null;
            string str = null;

            try
            {
                str = xamlReader.ReadToEnd();
                xamlReader.Close();

                XElement sourceXml = XElement.Parse(str);
                // Namespace distribution runs before either path, so both loaders see the same
                // adjusted XML.
                DPSerializer.NamespaceDistribute(sourceXml);
                
                //For backward compatibility
                XAttribute objVerAttr = sourceXml.Attribute("Version");
                if (objVerAttr != null)
                {
                    element = (FrameworkElement)xamlserial.LoadObjFromXml(sourceXml);
                }
                else //For backward compatibility
                {
                    // The modified XElement is written back to text so XamlReader parses the
                    // namespace-adjusted markup, not the original stream text.
                    str = sourceXml.ToString();
                    element = (FrameworkElement)System.Windows.Markup.XamlReader.Load(XmlReader.Create(new StringReader(str)));
                }

                return element;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
            }
            // Reached only after an exception has gone to ExceptionHandler.
            return null;
        }

        /// <summary>
        /// Creates a FixedDocumentSequence from the provided page elements.
        /// </summary>
        /// <param name="element"></param>
        public static System.Windows.Documents.FixedDocumentSequence CreateFixedDocumentSequencefromUi(List<FrameworkElement> element)
        {
            System.Windows.Documents.FixedDocumentSequence fixDocSequence = new System.Windows.Documents.FixedDocumentSequence();
            System.Windows.Documents.FixedDocument fixDoc = new System.Windows.Documents.FixedDocument();
            System.Windows.Documents.DocumentReference docRef = new System.Windows.Documents.DocumentReference();

            // An empty page list yields null here, and that null is what gets passed to
            // SetDocument.
            fixDoc = CreateFixedDocument(element);
            // SetDocument sits between BeginInit and EndInit, so the reference is complete by the
            // time it is initialized.
            docRef.BeginInit();
            docRef.SetDocument(fixDoc);
            docRef.EndInit();
            ((IAddChild)fixDocSequence).AddChild(docRef);
            return fixDocSequence;
        }

        /// <summary>
        /// Adds a canvas element to a FixedPage element.
        /// </summary>
        /// <param name="fixedPage"></param>
        /// <param name="PageElement"></param>
        private static void SetUpPage(FixedPage fixedPage, Canvas PageElement)
        {
            // The canvas is placed at the page origin. The page takes the canvas's own Width and
            // Height properties, not the size of its content.
            FixedPage.SetLeft(PageElement, 0);
            FixedPage.SetTop(PageElement, 0);
            double width = PageElement.Width;
            double height = PageElement.Height;
            fixedPage.Width = width;
            fixedPage.Height = height;
            fixedPage.Children.Add(PageElement);
            Size size = new Size(width, height);

            // Measure, Arrange and UpdateLayout run a layout pass on the page now, so sizes and
            // positions are set before the page is added to a document.
            fixedPage.Measure(size);
            fixedPage.Arrange(new Rect(new Point(), size));
            fixedPage.UpdateLayout();
        }

        /// <summary>
        /// Creates a HardDocument that contains a number of pages.
        /// </summary>
        /// <param name="DocumentPages"></param>
        private static FixedDocument CreateFixedDocument(List<FrameworkElement> DocumentPages)
        {
            // An empty page list gives null rather than an empty FixedDocument.
            if (DocumentPages.Count == 0)
                return null;

            FixedDocument fixedDoc = new FixedDocument();

            // Append new page with element
            foreach (FrameworkElement element in DocumentPages)
            {
                PageContent pageContent = new PageContent();
                FixedPage fixedPage = new FixedPage();
                // Elements that are not a Canvas are skipped without notice, so the document can
                // have fewer pages than the list has elements.
                Canvas PageElement = element as Canvas;
                if (PageElement != null)
                {
                    SetUpPage(fixedPage, PageElement);
                    // The page goes into PageContent between BeginInit and EndInit. Then the
                    // PageContent is appended, so pages keep the list order.
                    pageContent.BeginInit();
                    ((IAddChild)pageContent).AddChild(fixedPage);
                    pageContent.EndInit();
                    ((IAddChild)fixedDoc).AddChild(pageContent);
                }
            }

            return fixedDoc;
        }
        #endregion

    }
}
