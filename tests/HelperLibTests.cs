/*
 * Tests the shared helper library: registry parameter storage with defaults, comma-separated list
 * conversion, the XML object serializer with its namespace aliases, object cloning, and the static
 * exception handler. The handler's IsRethrow switch is static, so the last fact sets it back in a
 * finally block and the other facts keep the default, which records errors without throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using Xunit;

namespace HelperLibTests
{
    /// <summary>
    /// A small class for serializer tests. It has a nested object, an enum, a double, and a
    /// getter-only property that the saved file leaves out.
    /// </summary>
    public class Probe
    {
        public string Name { get; set; }
        public double Length { get; set; }
        public DayOfWeek Day { get; set; }
        public Probe Spare { get; set; }
        public int ReadOnly { get { return 7; } }
    }

    public class HelperLibTests
    {
        [Fact]
        public void RegistryValuesAreStoredDefaultedAndDeleted()
        {
            DPReg.SetRegValue("Tests", "Width", 12);
            // A stored value is returned in place of the default 5.
            Assert.Equal(12, DPReg.GetParamValue("Tests", "Width", 5));
            DPReg.SetRegValue("Tests", "Names", "a,,b");
            // Empty items between commas are kept, so "a,,b" reads back as three values.
            Assert.Equal(new object[] { "a", "", "b" }, DPReg.GetParamValues("Tests", "Names", null));
            DPReg.DeleteRegValue("Tests", "Width");
            Assert.Equal(5, DPReg.GetParamValue("Tests", "Width", 5));
            // Deleting a value that is already gone raises no error.
            DPReg.DeleteRegValue("Tests", "Width");
            Assert.Null(DPReg.GetRegValue("NoSuchKey", "Width"));

            ParamsMonitorMode mode = new ParamsMonitorMode("MonitorTests");
            // With nothing stored, IsLastTransCal defaults to true.
            Assert.True(mode.IsLastTransCal);
            // The value is stored under the mode's ReportType key with the IsLastTransCalStr name,
            // so a new instance reads false from it.
            DPReg.SetRegValue(mode.ReportType, mode.IsLastTransCalStr, "False");
            Assert.False(new ParamsMonitorMode("MonitorTests").IsLastTransCal);
            mode.DeleteParamsReg();
            Assert.True(new ParamsMonitorMode("MonitorTests").IsLastTransCal);
        }

        [Fact]
        public void StringListsConvertBothWays()
        {
            Assert.Equal("1,2,3", StringListOperation.ConvertListToString(new List<int> { 1, 2, 3 }));
            // An empty list converts to an empty string.
            Assert.Equal("", StringListOperation.ConvertListToString(new List<string>()));
            Assert.Equal(new[] { "a", "", "b" }, StringListOperation.ConvertStringToList("a,,b"));
            Assert.Empty(StringListOperation.ConvertStringToList(null));
            // Items that are not numbers are dropped, so "1,x,3" gives 1 and 3.
            Assert.Equal(new[] { 1, 3 }, StringListOperation.ConvertStringToIntList("1,x,3"));
            Assert.True(StringListOperation.CompareTwoListEqual(new List<string> { "a" }, new List<string> { "a" }));
            // The comparison depends on order and length, so {1,2} differs from {2,1}, and {1}
            // differs from {1,1}.
            Assert.False(StringListOperation.CompareTwoListEqual(new List<int> { 1, 2 }, new List<int> { 2, 1 }));
            Assert.False(StringListOperation.CompareTwoListEqual(new List<int> { 1 }, new List<int> { 1, 1 }));
        }

        [Fact]
        public void SerializerSavesAndLoadsObjectsWithAliasedNamespaces()
        {
            string file = Path.Combine(Path.GetTempPath(), "saved-report.xml");
            Probe probe = new Probe { Name = "P1", Length = 2.5, Day = DayOfWeek.Friday, Spare = new Probe { Name = "P2" } };
            new xamlserial().SaveObjToFile(file, probe);

            XElement root = XElement.Load(file);
            // The root is SavedReport with Version "1". Each element carries an alias instead of
            // its CLR namespace, and a Namespace element maps the alias back.
            Assert.Equal("SavedReport", root.Name.LocalName);
            Assert.Equal("1", (string)root.Attribute("Version"));
            Assert.Equal("Namespace0", (string)root.Element("Probe").Attribute("Namespace"));
            // The outer Probe and the nested Probe share the alias Namespace0, so one alias is
            // created per distinct namespace.
            Assert.Equal("Namespace0", (string)root.Element("Probe").Element("Spare").Element("Probe").Attribute("Namespace"));
            Assert.Equal("HelperLibTests", (string)root.Element("Namespace").Attribute("Namespace0"));
            // The getter-only property is not written.
            Assert.Null(root.Element("Probe").Attribute("ReadOnly"));

            Probe loaded = (Probe)new xamlserial().loadObjFromFile(file);
            Assert.Equal("P1", loaded.Name);
            Assert.Equal(2.5, loaded.Length);
            Assert.Equal(DayOfWeek.Friday, loaded.Day);
            Assert.Equal("P2", loaded.Spare.Name);
            // A property that was null before saving loads back as null.
            Assert.Null(loaded.Spare.Spare);

            // Text in the tree is passed over when the namespaces are aliased.
            XElement withText = new XElement("SavedReport", new XElement("Note", new XAttribute("Namespace", "A"), "text"));
            DPSerializer.NamespaceCollection(withText);
            Assert.Equal("Namespace0", (string)withText.Element("Note").Attribute("Namespace"));
        }

        [Fact]
        public void CloneObjectCopiesAPlainObject()
        {
            Probe probe = new Probe { Name = "P1", Length = -1.25 };
            // The clone is a separate instance with the same property values.
            Probe clone = (Probe)xamlserial.CloneObject(probe);
            Assert.NotSame(probe, clone);
            Assert.Equal("P1", clone.Name);
            Assert.Equal(-1.25, clone.Length);
        }

        [Fact]
        public void ExceptionHandlerRecordsAndRethrowsOnlyWhenAsked()
        {
            // By default the handler records the error and returns instead of throwing.
            ExceptionHandler.ThrowException("recorded");
            Assert.True(ExceptionHandler.HasError);
            // A serializer failure goes to the handler, and the caller carries on.
            Assert.Null(new DPSerializer().Load(new XElement("NoSuchFileType")));

            ExceptionHandler.IsRethrow = true;
            try
            {
                // With IsRethrow set, the same exception comes back to the caller, with its
                // message unchanged.
                Assert.Equal("thrown", Assert.Throws<InvalidOperationException>(() => ExceptionHandler.ThrowException(new InvalidOperationException("thrown"))).Message);
                // Now it reaches the caller.
                Assert.ThrowsAny<Exception>(() => new DPSerializer().Load(new XElement("NoSuchFileType")));
            }
            finally
            {
                // IsRethrow is static, so it is reset here to keep it from affecting other tests.
                ExceptionHandler.IsRethrow = false;
            }
        }
    }
}
