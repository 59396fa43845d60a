using System;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace DataPageStats
{
    /// <summary>
    /// Wraps one attached COM application and walks its active part program one command, and one
    /// looped instance of a command, at a time; calls must run connect, then part data, then the
    /// command loop.
    /// </summary>
    class PCDMISAutomation : InvokeHelper
    {
        /// <summary>
        /// All COM handles are held as late-bound objects and reached only through the inherited
        /// GetProperty and CallMethod helpers.
        /// </summary>
        object m_App;
        object m_Part;
        object m_Commands;
        object m_CurrentCommand;
        Process _process;
        int _retCode;
        //Bool Indicating the PCDMIS has just been connected to.
        bool m_isFirstCommand = true;
        //Command indexer
        int m_nCurrentCommandIndex = 1;
        //Command counter, set to 1 for no checks
        int m_nCommandCount = 1;
        /// <summary>
        /// Launches a connection to PC-DMIS's API through using
        /// type details to get into the COM Object.  This requires
        /// that PC-DMIS be installed on the machine first since
        /// in runs the API from there.
        /// </summary>
        /// <returns>True or False depending on the success of the connection</returns>
        public bool ConnectToApplication()
        {
            // The ProgID only resolves if the application's COM server is registered on this
            // machine.
            Console.WriteLine("Attempting Connection with PC-DMIS");

            try
            {
                // Creating the instance attaches to the application's COM server; success here
                // says nothing yet about whether a part program is open.
                m_App = Microsoft.VisualBasic.Interaction.CreateObject("PCDLRN.Application");
            }
            catch (Exception ex)  //If there is no PC-DMIS API for some reason, or can't be loaded
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            Console.WriteLine("Succesfully Connected to PC-DMIS");
            //We don't have enough information to determine if we're connected to the active part program.
            return true;
        }
        /// <summary>
        /// This function is used to connect to an active part program 
        /// within a running instance of PC-DMIS.
        /// </summary>
        /// <returns></returns>
        public bool ConnectToActivePartProgram()
        {
            //First checks if a connection to the part can be made.  Then
            //Does the same to the command after.
            if (TryPartConnection() == true && TryCommandsConnection() == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Helper function for ConnectToActivePartProgram, this one
        /// receives the main commands container from the API that holds
        /// all of the users commands one by one in a container.
        /// </summary>
        /// <returns>Bool depending on the success of the commands object</returns>
        bool TryCommandsConnection()
        {
            //We know that we have a part now so we get the Commands Object
            m_Commands = GetProperty(m_Part, "Commands");
            // Without a Commands container the walk over commands cannot start, so this failure
            // ends the whole run.
            if (m_Commands == null)  //This should be impossible as long as a COM object is able to be unpacked.
            {
                Console.WriteLine("Error:  Unable to get Commands object from active part program.");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Helper function for ConnectToActivePartProgram, this one
        /// txries to get the active part.
        /// </summary>
        /// <returns>Bool depending on the success of the part program object</returns>
        bool TryPartConnection()
        {
            Console.WriteLine("Getting Active Part Program");
            //First get a part instance from the application object
            m_Part = GetProperty(m_App, "ActivePartProgram");
            // A null part usually means the application is running with no program open;
            // everything after this depends on m_Part.
            if (m_Part == null)  //Check if part is valid
            {
                Console.WriteLine("Error:  Unable to connect to active Part program.  Is PC-DMIS Open with an active part program?");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes main data about the part program being worked.  Must be done before the rest of the data collection.
        /// </summary>
        /// <param name="DBFile"></param>
        public void WritePartData(XMLDataBaseFile DBFile)
        {
            DBFile.WriteStartElement("PartData");
            // ToString on the returned property assumes a non-null part name; a null here throws
            // rather than writing an empty attribute.
            string sPartName = GetProperty(m_Part, "PartName").ToString();
            Console.WriteLine("Writing out Part Name:  " + sPartName);
            DBFile.WriteAttributeString("PartName", sPartName);
            DBFile.WriteEndElement();
        }
        /// <summary>
        /// This takes a command object and a datafile object in order
        /// to write the data.  All actual data writing performed 
        /// by command objects (StatCommand derived)
        /// </summary>
        /// <param name="DBFile"></param>
        public void WriteCommandDataToFile(XMLDataBaseFile DBFile)
        {
            // The unboxing cast assumes the Type property comes back as a boxed int; any other
            // boxed type throws InvalidCastException.
            int nCommandType = (int)GetProperty(m_CurrentCommand, "Type");

            // Index and count are passed so each written record knows which looped instance of the
            // command it belongs to.
            StatCommand l_Command = StatCommand.CreateStatCommand(this, m_CurrentCommand, nCommandType, m_nCurrentCommandIndex, m_nCommandCount);
            Console.WriteLine("Writing Data for Command Type:  " + nCommandType.ToString());
            l_Command.WriteData(m_CurrentCommand, DBFile);
        }
        /// <summary>
        /// Checks for the first command, or the next command.
        /// Returns true or false depending if there is more commands
        /// </summary>
        /// <returns></returns>
        public bool MoveToNextCommand()
        {
            // The first call only selects command 1, so the caller's loop processes it before any
            // Next is attempted.
            if (m_isFirstCommand == true)
            {
                return FindFirstCommand();
            }
            return FindNextCommand();
        }
        /// <summary>
        /// Sets the insertion point to a known specific command object within the API.
        /// </summary>
        /// <param name="Command"></param>
        public void InsertionPointAfter(object Command)
        {
            CallMethod(m_Commands, "InsertionPointAfter", Command);
        }
        /// <summary>
        /// Checks for a looped command, else checks for the next command providing all data.
        /// </summary>
        /// <returns></returns>
        bool FindNextCommand()
        {
            //First check if there is a looped command
            if (CheckForLoopedCommand() == true)
            {
                return true;
            }
            return CheckForNextCommand();
        }
        /// <summary>
        /// Checks for the next command and provides the command count for reference.
        /// </summary>
        /// <returns>True if there is another command, otherwise false.</returns>
        bool CheckForNextCommand()
        {
            Console.WriteLine("Getting Next Command");
            // Next advances the current command in place and returns false at the end of the
            // program, which ends the caller's loop.
            bool bResult = (bool)CallMethod(m_CurrentCommand, "Next");
            if (bResult == true)
            {
                //Set Index and get command count of this command
                m_nCurrentCommandIndex = 1;
                // Each new command resets the inner loop: index 1 with the count of its instances,
                // so a count of 1 means no looped instances.
                m_nCommandCount = (int)GetProperty(m_CurrentCommand, "Count");
                Console.WriteLine("Obtained Next Command with Command Count of " + m_nCommandCount.ToString());
            }
            return bResult;
        }
        /// <summary>
        /// Checks for the next looped command, by checking for nullity on the specific item.
        /// </summary>
        /// <returns>Returns true if there is another item, otherwise false</returns>
        bool CheckForLoopedCommand()
        {
            // The index is raised before the check, so with a count of 3 the instances read are 2
            // and 3 after the first.
            m_nCurrentCommandIndex++;  //Iterate if we have any left
            if (m_nCurrentCommandIndex <= m_nCommandCount)  //Looping commands is optional!
            {
                // A found instance replaces the current command, so later Next calls run from that
                // instance.
                object loopedCommand = CallMethod(m_CurrentCommand, "Item", m_nCurrentCommandIndex);  //Get the next instance
                Console.WriteLine("Attempting to get looped instance" + m_nCurrentCommandIndex.ToString());
                // A null instance ends the inner loop early and falls through to the next real
                // command.
                if (loopedCommand != null)
                {
                    m_CurrentCommand = loopedCommand;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Obtains the first command within the container of commands created by the API.
        /// </summary>
        /// <returns>Returns the success of the first command in the API.</returns>
        bool FindFirstCommand()
        {
            //Iterators finished
            m_isFirstCommand = false;
            //Get the initial TraceF
            m_CurrentCommand = CallMethod(m_Commands, "Item", 1);
            //Return if Valid
            if (m_CurrentCommand != null)
            {
                //Set the insertion point (for runtime)
                InsertionPointAfter(m_CurrentCommand);
                //Get The Command Count for the initial traceF
                m_nCommandCount = (int)GetProperty(m_CurrentCommand, "Count");
                //Set our iterators and checks
                m_nCurrentCommandIndex = 1;
                Console.WriteLine("Successfully obtained first command");
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs CadToXaml.exe in a seperate executable that runs the CAD converter
        /// with one conversion being window (if not already done)
        /// </summary>
        public void ConvertCadToXaml()
        {
            //Find the converter app beside this executable
            string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // The converter must sit in the same folder as this executable; a missing converter
            // only skips conversion.
            string cadToXamlAppPath = Path.GetDirectoryName(exePath) + "\\CadToXamlApp.exe";
            //First check if the CadToXaml app already exists
            if (!File.Exists(cadToXamlAppPath))
            {
                Console.WriteLine("Failed to find CadToXaml exe!");
                return;
            }
            //Get the items we need from PC-DMIS:
            //Part Name, Part Folder, CAD File Name
            string sPartName = GetProperty(m_Part, "PartName").ToString();
            // The path is joined to the file name without a separator, so it must already end with
            // a backslash.
            string sPartFolder = GetProperty(m_Part, "Path").ToString();
            string sFileName = GetProperty(m_Part, "Name").ToString();
            //Replace the extension of the part program file to read .CAD
            string sCadFileName = sPartFolder + sFileName.Substring(0, sFileName.LastIndexOf('.')) + ".CAD";
            //Make sure the file exists
            if (!File.Exists(sCadFileName))
            {
                Console.WriteLine("Failed to find cad file!");
                return;
            }
            //Find the file we just saved, so we can get the name and folder
            string saveFile = XMLDataBaseFile.GetXMLFileName();
            //Get the folder only without the .xml
            string deckFolder = saveFile.Substring(0, saveFile.LastIndexOf('\\'));
            //Create the string that the app can read
            string sCadSaveFile = deckFolder + "\\" + sPartName;
            //Now we check for whether the .xaml conversion has already occurred
            string sDeckSolid = deckFolder + "\\" + sPartName + ".xamlsolid";
            // Arguments are star-separated: mode, CAD file, output base path without extension,
            // e.g. "*s*C:\P\Part.CAD*D:\Stats\Part".
            string sCADConversionArgs;//*s = solid, *w = wireframe, CADfile, saveFolder
            // Each output is produced only once; delete the .xamlsolid or .xamlwireframe file to
            // force a new conversion.
            if (!File.Exists(sDeckSolid))
            {
                sCADConversionArgs = "*s*" + sCadFileName + "*" + sCadSaveFile;
                // Launch blocks until the converter exits, so the solid conversion finishes before
                // the wireframe one starts.
                this.Launch(cadToXamlAppPath, sCADConversionArgs);
            }
            string sWireFrame = deckFolder + "\\" + sPartName + ".xamlwireframe";
            if (!File.Exists(sWireFrame))
            {
                string sCADConversionArgs2 = "*w*" + sCadFileName + "*" + sCadSaveFile;
                this.Launch(cadToXamlAppPath, sCADConversionArgs2);
            }
        }
        /// <summary>
        /// Launches a particular executable with args, use null for no args.
        /// </summary>
        /// <param name="shellexe">Name of the EXE to use</param>
        /// <param name="args">Arguements to pass to the executable</param>
        private void Launch(string shellexe, string args)
        {
            // Only the latest process and exit code are kept; each launch overwrites the previous
            // ones.
            _process = new Process();
            _process.StartInfo.FileName = shellexe;
            if (args != null)
            {
                _process.StartInfo.Arguments = args;
            }
            _process.StartInfo.CreateNoWindow = true;

            try
            {
                _process.Start();
                // Waiting with no timeout means a hung converter stalls the whole export.
                _process.WaitForExit();
                _retCode = _process.ExitCode;
            }
            catch (Exception)
            {
                // A start failure is reported and swallowed so that statistics export still goes
                // ahead.
                Console.WriteLine("Cad to xaml failed!");
                return;
            }
            finally
            {
                _process.Close();
            }
        }
    }
}
