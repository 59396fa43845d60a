/*
 * Reads part and measurement data from an XML file whose root holds PartInfo and Features
 * elements. GetVariables turns each child of Features into a Variable and each element two levels
 * below that child into a TransData. It also adds every attribute name it sees to the caller's
 * traceNames list. GetPartName returns the PartNumber text, and each call loads the file again
 * through LoadDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Net.DalbeTor.SOLLETIX.Datapage
{
    public class XMLParser
    {
        public static List<Variable> GetVariables(String xmlName, List<String> traceNames)
        {
            List<Variable> lstVar = new List<Variable>();

            var doc = LoadDocument(xmlName);
            // doc is the root element, so only Features elements directly under the root are read.
            var features = from c in doc.Elements("Features")
                           select c;

            foreach (var feature in features)
            {
                foreach (var item in feature.Elements())
                {
                    Variable variable = new Variable();
                    // A missing or unparsable limit attribute stops the remaining assignments and
                    // is ignored: limits set before it keep their values, the rest stay 0, and the
                    // variable is still added.
                    try
                    {
                        variable.Feature_Variable_Name = item.Name.ToString();
                        variable.Nominal = double.Parse(item.Attribute("Norminal").Value);
                        variable.LSL = double.Parse(item.Attribute("LSL").Value);
                        variable.USL = double.Parse(item.Attribute("USL").Value);
                        variable.LowerTolerance =
                            double.Parse(item.Attribute("LowerTolerance").Value);
                        variable.UpperTolerance =
                            double.Parse(item.Attribute("UpperTolerance").Value);
                    }
                    catch (Exception) { }
                    finally
                    {
                        List<TransData> transDataList = new List<TransData>();
                        // Measurements sit two levels below the variable element: each child
                        // groups data elements, and each data element becomes one TransData.
                        foreach (var transData in item.Elements())
                        {

                            foreach (var data in transData.Elements())
                            {
                                TransData transDataObj = new TransData();

                                transDataObj.MeasDate = data.Name.ToString();

                                // Parses with the current culture; a bad value here is not caught
                                // and ends GetVariables with an exception.
                                transDataObj.DataValue = double.Parse(data.Value);

                                transDataObj.TraceData.Clear();
                                for (int attColIndex = 0; attColIndex < data.Attributes().Count(); attColIndex++)
                                {
                                    String attName = data.Attributes().ToList()[attColIndex].Name.ToString();
                                    transDataObj.TraceData.Add(
                                        attName,
                                        data.Attributes().ToList()[attColIndex].Value);
                                    // traceNames grows in first-seen order without duplicates
                                    // across all variables, so it ends up listing every trace
                                    // attribute present anywhere in the file.
                                    if (!traceNames.Contains(attName))
                                    {
                                        traceNames.Add(attName);
                                    }
                                }

                                transDataList.Add(transDataObj);
                            }
                        }
                        variable.TransDataList = transDataList;

                        lstVar.Add(variable);
                    }

                }
            }

            return lstVar;

        }

        public static String GetPartName(String xmlName)
        {
            var doc = LoadDocument(xmlName);
            var features = from c in doc.Elements("PartInfo")
                           select c;
            // SingleOrDefault throws if several PartNumber elements exist; if there are none it
            // gives null, and reading Value then throws NullReferenceException.
            return features.Elements("PartNumber").SingleOrDefault().Value;
        }

        private static XElement LoadDocument(String xmlName)
        {
            // DTDs are parsed with entity expansion capped at 10,000,000 characters, and the null
            // resolver leaves external references unresolved. Whitespace-only text is dropped, and
            // the reader is disposed once the root element is loaded.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.MaxCharactersFromEntities = 10000000;
            settings.IgnoreWhitespace = true;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(xmlName, settings))
            {
                return XElement.Load(reader);
            }
        }
    }
}
