/*
 * Tests that the statistics export turns a sample part program into one XML stats file, and that
 * the file holds the expected alignments, features, dimensions and trace fields. The export runs
 * once, through Export.Sample, and every fact reads the same loaded root. Export.Sample clears the
 * stats folder first, so the only file left there is the new one. The last fact clears the part
 * program variable and checks that the export stops after writing its error message.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataPageStats;
using Xunit;

public class DataPageStatsTests
{
    /// <summary>
    /// Lazy runs the export on first use, and the facts after it reuse the same parsed root. Lazy's
    /// default mode is thread-safe, so facts running in parallel still trigger only one export.
    /// </summary>
    static readonly Lazy<XElement> Exported = new Lazy<XElement>(() => XElement.Load(Export.Sample()));

    /// <summary>
    /// The explicit string conversion of a missing XAttribute gives null, so a null result means
    /// the export wrote no such attribute. The Assert.Null checks rely on this.
    /// </summary>
    static string Attr(XElement element, string name)
    {
        return (string)element.Attribute(name);
    }

    /// <summary>
    /// The export writes Type as the enum's integer value, so the expected value is built the same
    /// way, e.g. a value of 5 becomes "5".
    /// </summary>
    static string Code(CommandTypes type)
    {
        return ((int)type).ToString();
    }

    [Fact]
    public void ExportWritesPartAlignmentsFeaturesDimensionsAndTraceFields()
    {
        XElement root = Exported.Value;
        Assert.Equal("BRACKET", Attr(root.Element("PartData"), "PartName"));
        Assert.NotNull(Attr(root, "DateTime"));

        XElement a1 = root.Elements("AlignmentCmd").Single(a => Attr(a, "AlignmentID") == "A1");
        Assert.Equal("-1", Attr(a1.Element("MachineToPartMatrix").Element("SecondaryAxis"), "I"));
        Assert.Equal("5", Attr(a1.Element("CadToPartMatrix").Element("Offset"), "X"));

        XElement lin = root.Elements("FeatureCmd").Single(f => Attr(f, "ID") == "LIN1");
        Assert.Equal("613", Attr(lin, "Type"));
        Assert.Equal("50", Attr(lin.Element("TheoEndPoint"), "X"));
        // A circle feature gets no TheoStartPoint element, while the line above has end points.
        Assert.Null(root.Elements("FeatureCmd").Single(f => Attr(f, "ID") == "CIR1").Element("TheoStartPoint"));

        XElement dist = root.Elements("DimensionCmd").Single(d => Attr(d, "DimensionID") == "DIST1");
        Assert.Equal("LIN1", Attr(dist, "FeatureID2"));
        // A form dimension has only one feature, so the export adds no FeatureID2 attribute.
        Assert.Null(Attr(root.Elements("DimensionCmd").Single(d => Attr(d, "DimensionID") == "FORM1"), "FeatureID2"));

        XElement trace = root.Element("TraceFieldCmd");
        Assert.Equal("OPERATOR", Attr(trace, "Name"));
        Assert.Equal("Smith", Attr(trace, "Value"));
    }

    [Fact]
    public void DimensionsWithoutIdTakeTheStartBlockIds()
    {
        // The start block LOC1 produces two dimension rows, X then Y, and both take CIR1 from the
        // start block.
        var located = Exported.Value.Elements("DimensionCmd").Where(d => Attr(d, "DimensionID") == "LOC1").ToList();
        Assert.Equal(new[] { "X", "Y" }, located.Select(d => Attr(d, "Axis")));
        Assert.All(located, d => Assert.Equal("CIR1", Attr(d, "FeatureID")));

        XElement truePosition = Exported.Value.Elements("DimensionCmd").Single(d => Attr(d, "DimensionID") == "TP1");
        Assert.Equal(Code(CommandTypes.DIMENSION_TRUE_DF_LOCATION), Attr(truePosition, "Type"));
        Assert.Equal("CIR1", Attr(truePosition, "FeatureID"));
        // The start-block commands only supply IDs and are never written as DimensionCmd elements
        // themselves.
        Assert.DoesNotContain(Exported.Value.Elements("DimensionCmd"), d => Attr(d, "Type") == Code(CommandTypes.DIMENSION_START_LOCATION) || Attr(d, "Type") == Code(CommandTypes.DIMENSION_TRUE_START_POSITION));
    }

    [Fact]
    public void FeatureControlFrameRowsDecodeNamesAndCountDuplicates()
    {
        var rows = Exported.Value.Elements("DimensionCmd").Where(d => Attr(d, "Type") == Code(CommandTypes.FEATURE_CONTROL_FRAME)).ToList();
        // Three rows keep the plain name FCF1, and the fourth is written as "FCF1(2)".
        Assert.Equal(new[] { "FCF1", "FCF1", "FCF1", "FCF1(2)" }, rows.Select(d => Attr(d, "DimensionID")));
        // "A:X:CIR1" gives feature and axis, "F:CIR1" the feature with the row's default axis.
        Assert.Equal(new[] { "X", "Y", "D", "X" }, rows.Select(d => Attr(d, "Axis")));
        Assert.All(rows, d => Assert.Equal("CIR1", Attr(d, "FeatureID")));
        Assert.All(rows, d => Assert.Equal("POSITION", Attr(d, "GDT_SYMBOL")));
        // Empty texts add no attribute.
        Assert.Null(Attr(rows[1], "PlusTol"));
    }

    [Fact]
    public void LoopedCommandsGetIndexedIds()
    {
        // A looped command is written once per pass, with a 1-based index appended to its ID, e.g.
        // DIM5 becomes DIM5[1] to DIM5[3].
        var looped = Exported.Value.Elements("DimensionCmd").Where(d => Attr(d, "Type") == Code(CommandTypes.DIMENSION_Z_LOCATION)).ToList();
        Assert.Equal(new[] { "DIM5[1]", "DIM5[2]", "DIM5[3]" }, looped.Select(d => Attr(d, "DimensionID")));
        Assert.Equal(new[] { "0.002", "0.004", "-0.001" }, looped.Select(d => Attr(d, "Measured")));
    }

    [Fact]
    public void WithoutPartProgramTheExportStopsWithItsMessage()
    {
        // Clearing the variable leaves the export with no part program to open.
        Environment.SetEnvironmentVariable("PCDLRN_PART_PROGRAM", null);
        StringWriter console = new StringWriter();
        TextWriter original = Console.Out;
        // Console output is redirected so the message can be checked. The finally block restores
        // the real writer even if the export throws, so later tests still write to the console.
        Console.SetOut(console);
        try
        {
            new PCDMISStatisticsTransport().TransferStatistics();
        }
        finally
        {
            Console.SetOut(original);
        }
        Assert.Contains("Unable to connect to active Part program", console.ToString());
        // The part name is never written, which shows the export stopped at the connection
        // failure.
        Assert.DoesNotContain("Writing out Part Name", console.ToString());
    }
}

static class Export
{
    /// <summary>
    /// Exports the sample part program through the stand-in and returns the stats file.
    /// </summary>
    public static string Sample()
    {
        // Deleting every old file first lets Single below find exactly the file this run wrote.
        // Single throws if the export wrote no file or more than one.
        string folder = GlobalSettings.Current.DirectoryForStatsFiles;
        foreach (string old in Directory.GetFiles(folder))
        {
            File.Delete(old);
        }
        // The variable points the export at SamplePartProgram.xml in the current directory.
        Environment.SetEnvironmentVariable("PCDLRN_PART_PROGRAM", Path.Combine(GlobalSettings.Current.CurrentDirectory, "SamplePartProgram.xml"));
        new PCDMISStatisticsTransport().TransferStatistics();
        return Directory.GetFiles(folder).Single();
    }
}
