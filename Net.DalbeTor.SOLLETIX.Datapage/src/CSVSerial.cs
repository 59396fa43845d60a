/*
 * Writes a list of rows to a comma-separated text file. CreateFile opens a writer on a freshly
 * emptied path, and ArrayToCSV writes every row and then closes that writer, so CreateFile has to
 * run before each ArrayToCSV call.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class CSVSerial
    {
        private StreamWriter fileS;

        public void CreateFile(String file)
        {
            if (File.Exists(file))
            { File.Delete(file); }

            fileS = new StreamWriter(file);
        }

        public bool ArrayToCSV(List<List<String>> sourceList)
        {
            for (int c = 0; c < sourceList.Count; c++)
            {
                for (int i = 0; i < sourceList[c].Count; i++)
                {
                    WriteItem(sourceList[c][i], false);
                    // A comma follows each item except the last in a row, which gets a newline
                    // instead; a row with no items writes nothing, not even a line break.
                    if (i < sourceList[c].Count - 1)
                    {
                        fileS.Write(",");
                    }
                    else
                    {
                        fileS.Write("\n");
                    }
                }
            }
            fileS.Close();
            return true;
        }

        private void WriteItem(String item, Boolean quoteall)
        {
            // A null or empty item writes nothing and leaves an empty field between the commas.
            if (String.IsNullOrEmpty(item))
            {
                return;
            }

            String edited = item;
            if (quoteall ||
                item.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                // An item holding a quote, comma, CR or LF is wrapped in quotes with inner quotes
                // doubled, so a"b is written as "a""b".
                edited = "\"" + item.Replace("\"", "\"\"") + "\"";
            }

            fileS.Write(edited);
        }
    }
}
