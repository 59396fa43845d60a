using System;
using System.Xml;

namespace DataPageStats
{
    /// <summary>
    /// Simple XMLTextWriter object with some custom functions to write the attributes
    /// out in a relevant manner.
    /// </summary>
    class XMLDataBaseFile : XmlTextWriter
    {
        /// <summary>
        /// Initializer for the datafile
        /// </summary>
        /// <param name="i_sFileName"></param>
        public XMLDataBaseFile(string i_sFileName)
            : base(i_sFileName, null)
        {
        }
        /// <summary>
        /// Obtains a generic filename by date.
        /// </summary>
        /// <returns></returns>
        public static string GetXMLFileName()
        {
            // The folder comes from global settings and is expected to exist already; the writer
            // does not create it.
            string sFolder = GlobalSettings.Current.DirectoryForStatsFiles;
            // The result depends on the current culture's date format, so file names differ
            // between machines.
            string sFileName = DateTime.Now.ToString();
            // Path and XML-unsafe characters in the date are swapped for dashes; spaces are kept.
            char[] invalid = { '/', '\\', '<', '>', ':', '"', '|'};
            foreach (char c in invalid)
                sFileName = sFileName.Replace(c, '-');

            //Get the filepath
            string sFilePath = sFolder + "\\PCDMISStats" + sFileName + ".XML";
            //Return it
            return sFilePath;
        }
        /// <summary>
        /// Sets the format and identifies the root element of the document.
        /// </summary>
        public void StartFile()
        {
            //Indentations, new lines and flush on write = true = default
            Formatting = Formatting.Indented;
            // The root element opened below is never closed explicitly; the writer's Close is
            // relied on to end open elements.
            this.WriteStartDocument();
            //Comment
            WriteComment("PC-DMIS Datapage+ Data Output File");
            //Write the Document Start
            WriteStartElement("ExecutionTransaction");
            // Stored as UTC file time, the count of 100 ns ticks since 1601, so it does not depend
            // on culture.
            string sExecTime = DateTime.Now.ToFileTimeUtc().ToString();
            Console.WriteLine("Writing DateCode: " + sExecTime);
            WriteAttributeString("DateTime", sExecTime);
        }
        /// <summary>
        /// Stops the XML File
        /// </summary>
        public void EndFile()
        {
            //End the document and close the file.
            this.Close();
        }
    }
}
