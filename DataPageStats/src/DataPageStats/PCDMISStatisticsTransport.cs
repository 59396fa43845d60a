using System;

namespace DataPageStats
{
    /// <summary>
    /// Drives one export run: create the file, connect, convert CAD, then write part data and every
    /// command.
    /// </summary>
    class PCDMISStatisticsTransport
    {
        PCDMISAutomation PCDMIS = new PCDMISAutomation();
        private XMLDataBaseFile DatabaseFile;
        /// <summary>
        /// Creates a file, and gets the file's name into a string to be referenced within the API via XML file streaming
        /// </summary>
        void InitFile()
        {
            //Get a filename with date
            string sFileName = XMLDataBaseFile.GetXMLFileName();
            //Create a new database
            DatabaseFile = new XMLDataBaseFile(sFileName);
            Console.WriteLine("Creating New XML File:" + sFileName);
            //Start reading and writing to the file, this initializes the XML information
            DatabaseFile.StartFile();
        }
        /// <summary>
        /// This method is the engine of the API and runs the connections.
        /// It checks the connections, converts the cad to xaml, finds the particular
        /// parts of the part program and all of it's specifc data, and loops if needed.
        /// </summary>
        public void TransferStatistics()
        {
            // The file is created before connecting, so a failed connection still leaves a file
            // on disk; it is ended and closed before returning.
            InitFile();
            bool bConnectionsEstablished = SetupPrimaryAutomationConnections();
            if (bConnectionsEstablished == false)  //If check failed, error out!
            {
                DatabaseFile.EndFile();
                return;
            }

            //Convert Cad Models to XAML if not already done
            PCDMIS.ConvertCadToXaml();

            //Write out our Part Based Data to the file
            PCDMIS.WritePartData(DatabaseFile);

            // Each pass writes the command or looped instance that MoveToNextCommand has just
            // selected.
            while (PCDMIS.MoveToNextCommand() == true)
            {
                //Write out command data with inserted attributes and other fields if required.
                PCDMIS.WriteCommandDataToFile(DatabaseFile);
            }
            //Close the XML file
            DatabaseFile.EndFile();
        }
        /// <summary>
        /// Completes the COM based API connection to PC-DMIS.  Does this by attempting a connection
        /// then checking to see if it's viable.  Might take a long time due to API being slow.
        /// </summary>
        /// <returns>Success of application and part program connection</returns>
        bool SetupPrimaryAutomationConnections()
        {
            // The part program is only looked up once the application object exists.
            bool bAppSuccess = PCDMIS.ConnectToApplication();
            if (bAppSuccess == true)
            {
                if (PCDMIS.ConnectToActivePartProgram() == true)
                {
                    //If we have got this far, we have to connections
                    return true;
                }
            }
            //Else one of the connections failed so we want to return failures.
            return false;
        }
    }
}
