/*
 * Tests the monitored-folder import, which reads stats XML files and matching solid XAML files
 * into a database and then disposes of each imported file. Each fact sets paths and options on the
 * shared GlobalSettings.Current and uses a new database and new folders. A broken file is recorded
 * as an error and left in place, while the files after it are still imported. The last fact saves
 * settings to the global settings XML and reads them back into a new instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DBHandler;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using PCDMISXMLSTATSTODATABASE;
using Xunit;

public class FilesProcessorTests
{
    static string NewFolder(string name)
    {
        // The "N" format gives 32 hex digits with no hyphens, so each call gets its own empty
        // folder and earlier runs leave nothing behind.
        string folder = Path.Combine(Path.GetTempPath(), name + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void CheckImportsStatsAndCadFilesThenDisposesOfTheFile()
    {
        string stats = Export.Sample();
        GlobalSettings settings = GlobalSettings.Current;
        // Each disposition gets its own database and folders, so the counts below only cover this
        // pass.
        foreach (FileDispositionTypes disposition in Enum.GetValues(typeof(FileDispositionTypes)))
        {
            string connectionString = DatabaseTests.NewDatabase();
            settings.PathToMonitor = NewFolder("monitor");
            settings.PathOfDisposition = NewFolder("done");
            settings.FileDisposition = disposition;
            settings.RenameExtension = ".imported";
            string file = Path.Combine(settings.PathToMonitor, Path.GetFileName(stats));
            System.IO.File.Copy(stats, file);
            // A solid XAML file named after the part, BRACKET, is stored with that part.
            System.IO.File.WriteAllText(Path.Combine(settings.PathToMonitor, "BRACKET.xamlsolid"), "<Model3DGroup />");

            FilesProcessor.ProcessXMLFilesInCurrentDirectory();

            Assert.False(settings.IsBusy);
            using (DataPageDataContext db = new DataPageDataContext(connectionString))
            {
                Part part = db.Parts.Single();
                // The sample export holds three transactions.
                Assert.Equal(3, db.Transactions.Count());
                Assert.Equal("BRACKET.xamlsolid", part.SolidXamlFile.File_Name);
                // The file contents are stored as bytes, so they are decoded as UTF-8 to compare
                // with the text that was written.
                Assert.Equal("<Model3DGroup />", System.Text.Encoding.UTF8.GetString(part.SolidXamlFile.File_Data.ToArray()));
                // No wireframe file was put in the folder, so the part has none.
                Assert.Null(part.WireframeXamlFile);
            }
            // The imported file leaves the monitored folder in every case. It shows up in the
            // disposition folder only when moved, and under the new extension only when renamed.
            Assert.False(System.IO.File.Exists(file));
            Assert.Equal(disposition == FileDispositionTypes.MoveToDirectory, System.IO.File.Exists(Path.Combine(settings.PathOfDisposition, Path.GetFileName(file))));
            Assert.Equal(disposition == FileDispositionTypes.RenameToExtension, System.IO.File.Exists(Path.ChangeExtension(file, ".imported")));
        }
    }

    [Fact]
    public void BrokenFileIsRecordedAndTheNextFileIsStillImported()
    {
        string connectionString = DatabaseTests.NewDatabase();
        GlobalSettings settings = GlobalSettings.Current;
        settings.PathToMonitor = NewFolder("monitor");
        settings.FileDisposition = FileDispositionTypes.Delete;
        // The file names, one starting with "0-" and one with "1-", put the broken file before the
        // good one in sort order.
        string broken = Path.Combine(settings.PathToMonitor, "0-broken.xml");
        // Its second feature lacks a coordinate, after the first was taken.
        System.IO.File.WriteAllText(broken, "<ExecutionTransaction DateTime=\"130000000000000000\"><PartData PartName=\"OTHER\" />" +
            "<FeatureCmd ID=\"F1\" Type=\"1\"><TheoCentroid X=\"1\" Y=\"2\" Z=\"3\" /></FeatureCmd>" +
            "<FeatureCmd ID=\"F2\" Type=\"1\"><TheoCentroid X=\"1\" Y=\"2\" /></FeatureCmd></ExecutionTransaction>");
        // The upper-case ".XML" extension is still imported, because the file is gone afterwards.
        string good = Path.Combine(settings.PathToMonitor, "1-good.XML");
        System.IO.File.Copy(Export.Sample(), good);
        RecordedErrors.Clear();

        FilesProcessor.ProcessXMLFilesInCurrentDirectory();

        Assert.True(ExceptionHandler.HasError);
        // The broken file is not disposed of, so it stays in the folder.
        Assert.True(System.IO.File.Exists(broken));
        Assert.False(System.IO.File.Exists(good));
        using (DataPageDataContext db = new DataPageDataContext(connectionString))
        {
            Assert.Equal(3, db.Transactions.Count(t => t.Part.Part_Name == "BRACKET"));
            // No feature of the OTHER part is stored, not even F1, which was read before the
            // failure.
            Assert.Empty(db.Part_Features.Where(f => f.Part.Part_Name == "OTHER"));
        }
    }

    [Fact]
    public void SettingsAreWrittenToAndReadFromGlobalSettingsXml()
    {
        GlobalSettings settings = GlobalSettings.Current;
        settings.AutoCheck = false;
        settings.CheckInterval = 15;
        settings.CheckIntervalUnit = IntervalUnits.Seconds;
        settings.PathOfDisposition = "/srv/done";
        settings.DatabaseOption.ConnectionPara = "Quality";
        settings.DatabaseOption.DatabaseType = DPDatabaseType.LocalSQLExpress;
        settings.Save();

        // The saved file has one element per setting, with the value in a Value attribute, e.g.
        // CheckInterval Value="15".
        XElement root = XElement.Load(settings.GlobalSettingsFileName);
        Assert.Equal("15", (string)root.Element("CheckInterval").Attribute("Value"));
        // The stats exporter's setting in the same file stays.
        Assert.NotNull(root.Element("DirectoryForStatsFiles"));

        // Passing true allows the non-public constructor, so a new instance is built from the
        // saved file instead of reusing Current.
        GlobalSettings loaded = (GlobalSettings)Activator.CreateInstance(typeof(GlobalSettings), true);
        Assert.False(loaded.AutoCheck);
        Assert.Equal(IntervalUnits.Seconds, loaded.CheckIntervalUnit);
        Assert.Equal("/srv/done", loaded.PathOfDisposition);
        Assert.Equal("Quality", loaded.DatabaseOption.ConnectionPara);
        // With LocalSQLExpress the connection string uses ConnectionPara as the Initial Catalog
        // and integrated security.
        Assert.Equal(@"Data Source=.\SQLEXPRESS;Initial Catalog=Quality;Integrated Security=True", loaded.DatabaseOption.GetConnectionString());
        // This resets only the in-memory value for later tests. The saved file still holds false.
        settings.AutoCheck = true;
    }
}
