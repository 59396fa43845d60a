using System;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DBHandler;
using Microsoft.Win32;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using PCDMISXMLSTATSTODATABASE;
using Xunit;

public class DatabaseTests
{
    /// <summary>
    /// Creates a database from DataPage.sql on a new SQLite file and points the settings at it.
    /// </summary>
    public static string NewDatabase()
    {
        // Each call gets its own file, so no test sees rows written by another.
        string connectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
        // The invariant name must be registered under DbProviderFactories in the test program's
        // config; otherwise GetFactory throws.
        using (DbConnection connection = DbProviderFactories.GetFactory("SqlServerOnSqlite").CreateConnection())
        {
            connection.ConnectionString = connectionString;
            connection.Open();
            DbCommand command = connection.CreateCommand();
            command.CommandText = System.IO.File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataPage.sql"));
            command.ExecuteNonQuery();
        }
        // The settings are global, so every later import goes to this new file.
        GlobalSettings.Current.DatabaseOption.DatabaseType = DPDatabaseType.ConnectionString;
        GlobalSettings.Current.DatabaseOption.ConnectionPara = connectionString;
        return connectionString;
    }

    [Fact]
    public void ImportStoresTheExportedStatistics()
    {
        string connectionString = NewDatabase();
        // The file's numbers are read the same way whatever the culture of the machine.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE uses a comma as its decimal separator. If the file's numbers were parsed with the
        // current culture, 10.012 would not come back as 10.012.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            new XMLFileProcessor().ProcessXMLFile(Export.Sample());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        using (DataPageDataContext db = new DataPageDataContext(connectionString))
        {
            Part part = db.Parts.Single();
            Assert.Equal("BRACKET", part.Part_Name);
            // There are three transactions, one for each looped run of DIM5, as the distinct count
            // below confirms.
            Assert.Equal(3, db.Transactions.Count(t => t.Part == part));

            Part_Alignment a1 = db.Part_Alignments.Single(a => a.Name == "A1");
            Assert.Equal(-1, a1.Transform1.Data20);
            Assert.Equal(110, a1.Transform1.Data00);
            Assert.Equal(5, a1.Transform.Data00);

            Part_Feature lin = db.Part_Features.Single(f => f.Feature_Name == "LIN1");
            Assert.Equal(613, lin.Feature_Type);
            Assert.Equal("A1", lin.Part_Feature_Ext.Part_Alignment.Name);
            Assert.Equal(50, lin.Part_Feature_Ext.Point3D1.X);
            Assert.Equal(1, lin.Part_Feature_Ext.Vector3D.I);
            Assert.Null(lin.Part_Feature_Ext.Point3D);
            Assert.Equal("A0", db.Part_Features.Single(f => f.Feature_Name == "CIR1").Part_Feature_Ext.Part_Alignment.Name);

            Variable x = db.Variables.Single(v => v.Part_Dim_Feat.Dimension_Name == "LOC1" && v.Variable_Name == "X");
            Assert.Equal("CIR1", x.Part_Dim_Feat.Part_Dim_Feat_Ext.Part_Feature.Feature_Name);
            Assert.Equal(10, x.Variable_Nominal.Nominal);
            Assert.Equal(0.05, x.Variable_Nominal.Upper_Tolerance);
            Assert.Equal(-0.05, x.Variable_Nominal.Lower_Tolerance);
            Assert.Equal(10.012, db.Transaction_Datas.Single(d => d.Variable == x).Data_Value);
            Assert.Equal("LIN1", db.Part_Dim_Feats.Single(d => d.Dimension_Name == "DIST1").Part_Dim_Feat_Ext.Part_Feature1.Feature_Name);

            var looped = db.Transaction_Datas.Where(d => d.Variable.Part_Dim_Feat.Dimension_Name == "DIM5").OrderBy(d => d.Transaction_SID).ToList();
            Assert.Equal(new double?[] { 0.002, 0.004, -0.001 }, looped.Select(d => d.Data_Value));
            Assert.Equal(3, looped.Select(d => d.Transaction_SID).Distinct().Count());

            Transaction_Trace_Data trace = db.Transaction_Trace_Datas.Single();
            Assert.Equal("OPERATOR", trace.Part_Trace_Name.Trace_Name);
            Assert.Equal("Smith", trace.Trace_Value.Trace_Value1);
            // An empty Table_Lock shows that the import released its lock.
            Assert.Empty(db.ExecuteQuery<string>("SELECT [Owner] FROM [dbo].[Table_Lock]"));
        }
    }

    [Fact]
    public void SecondImportOfTheSameFileAndFilesWithoutDateTimeAreRefused()
    {
        string connectionString = NewDatabase();
        string file = Export.Sample();
        new XMLFileProcessor().ProcessXMLFile(file);
        Assert.Contains("exist", Assert.Throws<Exception>(() => new XMLFileProcessor().ProcessXMLFile(file)).Message);
        // The refused import still releases the lock.
        Assert.Empty(new DataPageDataContext(connectionString).ExecuteQuery<string>("SELECT [Owner] FROM [dbo].[Table_Lock]"));

        string undated = Path.Combine(Path.GetTempPath(), "undated.xml");
        System.IO.File.WriteAllText(undated, "<ExecutionTransaction><PartData PartName=\"OTHER\" /></ExecutionTransaction>");
        // The undated file is refused before anything is stored, so the counts below still show
        // only the first import and part OTHER is never added.
        Assert.Contains("no DateTime", Assert.Throws<Exception>(() => new XMLFileProcessor().ProcessXMLFile(undated)).Message);

        using (DataPageDataContext db = new DataPageDataContext(connectionString))
        {
            Assert.Equal(3, db.Transactions.Count());
            Assert.Equal("BRACKET", db.Parts.Single().Part_Name);
        }
    }

    [Fact]
    public void LockOfAnotherOwnerIsRefused()
    {
        string connectionString = NewDatabase();
        using (DataPageDataContext first = new DataPageDataContext(connectionString))
        using (DataPageDataContext second = new DataPageDataContext(connectionString))
        {
            // Locking again under the same owner succeeds. Another owner gets an exception whose
            // message names the holder.
            first.LockAllTables("first");
            Assert.Contains("first", Assert.Throws<Exception>(() => second.LockAllTables("second")).Message);
            first.LockAllTables("first");
            first.UnlockAllTables();
            second.LockAllTables("second");
            Assert.Equal("second", second.ExecuteQuery<string>("SELECT [Owner] FROM [dbo].[Table_Lock]").Single());
        }
    }

    [Fact]
    public void SqlExpressChecksReadSqlServersKeysAndTheTcpSwitchTurnsItOn()
    {
        // Stale keys are removed first, so the first assert starts from a machine without SQL
        // Express.
        SqlExpress.Unregister();
        Assert.False(DPDatabaseOption.SQLExpressIsInstalled());
        // Disposing removes the keys even when an assert inside fails.
        using (SqlExpress.Register(false))
        {
            Assert.True(DPDatabaseOption.SQLExpressIsInstalled());
            Assert.False(DPDatabaseOption.SQLExpressIsSupportingTCPProtocol());
            Assert.True(DPDatabaseOption.TryToEnableSQLExpressTCPSupport());
            Assert.True(DPDatabaseOption.SQLExpressIsSupportingTCPProtocol());
            Assert.Equal(1, Registry.LocalMachine.OpenSubKey(SqlExpress.TcpKey).GetValue("Enabled"));
        }
    }
}

/// <summary>
/// SQL Server's registry keys for a local SQL Express instance, as its setup writes them;
/// disposing of a registration removes them again.
/// </summary>
sealed class SqlExpress : System.IDisposable
{
    public const string ServerKey = @"SOFTWARE\Microsoft\Microsoft SQL Server";
    public const string TcpKey = ServerKey + @"\MSSQL10.SQLEXPRESS\MSSQLServer\SuperSocketNetLib\Tcp";

    public static SqlExpress Register(bool tcpEnabled)
    {
        Registry.LocalMachine.CreateSubKey(ServerKey + @"\Instance Names\SQL").SetValue("SQLEXPRESS", "MSSQL10.SQLEXPRESS");
        Registry.LocalMachine.CreateSubKey(TcpKey).SetValue("Enabled", tcpEnabled ? 1 : 0, RegistryValueKind.DWord);
        return new SqlExpress();
    }

    public void Dispose()
    {
        Unregister();
    }

    public static void Unregister()
    {
        // Passing false means a missing key raises no error.
        Registry.LocalMachine.DeleteSubKeyTree(ServerKey, false);
    }
}

/// <summary>
/// Forgets the errors recorded so far, as showing them would.
/// </summary>
static class RecordedErrors
{
    /// <summary>
    /// This relies on ExceptionHandler keeping a private static IList field named _errors. If that
    /// field is renamed, GetField gives null and this line throws NullReferenceException.
    /// </summary>
    public static void Clear()
    {
        ((System.Collections.IList)typeof(ExceptionHandler).GetField("_errors", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
    }
}
