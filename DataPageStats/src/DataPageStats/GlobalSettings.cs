/*
 * Holds application settings as one lazily created instance, read from GlobalSettings.xml in the
 * directory of the executing assembly. The private constructor runs Load. Load takes the Value
 * attribute of the root's DirectoryForStatsFiles child and keeps the built-in default when the
 * file, element or attribute is missing. Any exception during loading is printed to the console
 * and the defaults remain. Each read of DirectoryForStatsFiles resolves a relative setting against
 * the assembly directory and creates the directory chain before returning the path. A
 * PropertyChanged event is also offered, raised through SendPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Xml.Linq;

namespace DataPageStats
{
    public class GlobalSettings : INotifyPropertyChanged
    {
        #region events
        private PropertyChangedEventHandler m_PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized on an instance accessor locks the object, so concurrent subscribe and
            // unsubscribe calls cannot lose each other's handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Combine(m_PropertyChanged, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_PropertyChanged = (PropertyChangedEventHandler)System.Delegate.Remove(m_PropertyChanged, value);
            }
        }

        private void SendPropertyChanged(string propertyName)
        {
            // With no subscribers the delegate is null, and nothing is raised.
            if ((this.m_PropertyChanged != null))
            {
                m_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #region Singleton
        static GlobalSettings()
        {
        }

        public static GlobalSettings Current
        {
            get
            {
                // The instance is built on the first read of Current and reused afterwards, so
                // settings are loaded from disk once per process.
                if (_current == null)
                {
                    _current = new GlobalSettings();
                }
                return _current;
            }
        }
        private static GlobalSettings _current;
        #endregion


        #region default value holders/const
        /// <summary>
        /// The default is a relative name, so it resolves to a folder of that name beside the
        /// assembly.
        /// </summary>
        private String _directoryForStatsFiles = @"DirectoryForStatsFiles";
        #endregion

        private GlobalSettings()
        {
            this.Load();
        }

        private void Load()
        {
            try
            {
                // A missing settings file is not an error; the defaults simply stay in effect.
                if (File.Exists(this.GlobalSettingsFileName))
                {
                    XDocument document = XDocument.Load(this.GlobalSettingsFileName);

                    // The current field value is passed as the fallback, so an absent element or
                    // attribute leaves the default unchanged.
                    this._directoryForStatsFiles = this.ReadAttributeValue(document.Root, "DirectoryForStatsFiles", "Value", this._directoryForStatsFiles);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private String ReadAttributeValue(XElement node, XName attrName, String defaultValue)
        {
            XAttribute a = node.Attribute(attrName);
            if (a != null)
            {
                return a.Value;
            }
            else
            {
                return defaultValue;
            }
        }

        private String ReadAttributeValue(XElement node, String eleName, XName attrName, String defaultValue)
        {
            XElement e = node.Element(eleName);
            if (e == null)
            {
                return defaultValue; //no element for the path
            }
            return this.ReadAttributeValue(e, attrName, defaultValue);

        }

        private String ForceCreateDirectory(String path)
        {
            // An empty root means a relative path. For example, "Stats\Run" becomes "<assembly
            // directory>\Stats\Run" before any directories are created.
            String rootDir = Path.GetPathRoot(path);
            if (String.IsNullOrEmpty(rootDir))
            {
                path = String.Format("{0}\\{1}", this.CurrentDirectory, path);
            }
            String dir = Path.GetDirectoryName(path);
            // Parents are ensured first by recursing up the path, so each missing level is created
            // from the top down.
            if (!Directory.Exists(dir))
            {
                ForceCreateDirectory(dir);
            }
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }


        /// <summary>
        /// This is tied to the assembly location, not the process working directory.
        /// </summary>
        public String GlobalSettingsFileName
        {
            get
            {
                return String.Format("{0}\\GlobalSettings.xml", this.CurrentDirectory);
            }
        }

        public String CurrentDirectory
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        public String DirectoryForStatsFiles
        {
            get
            {
                return this.ForceCreateDirectory(this._directoryForStatsFiles);
            }
        }

    }

}
