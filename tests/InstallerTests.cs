/*
 * Tests the installer's commit step, which receives its demo-database choice as a
 * "/DEMODATABASEISSELECTED=" argument and, with the choice on, turns on TCP for an installed SQL
 * Express without recording an error.
 */
using DBHandler;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;
using Xunit;

public class InstallerTests
{
    static void Commit(string demoDatabaseIsSelected)
    {
        InstallerCommit.Program.Commit(new[] { "/DEMODATABASEISSELECTED=" + demoDatabaseIsSelected });
    }

    [Fact]
    public void CommitTurnsOnTcpOfTheInstalledSqlExpress()
    {
        // The registration object is disposed when the block ends.
        using (SqlExpress.Register(false))
        {
            RecordedErrors.Clear();
            Commit("1");
            Assert.True(DPDatabaseOption.SQLExpressIsSupportingTCPProtocol());
            Assert.False(ExceptionHandler.HasError);
        }
    }

    [Fact]
    public void WithoutTheDemoDatabaseNothingIsAsked()
    {
        // With SQL Express missing, a selected demo database would ask in a message box.
        SqlExpress.Unregister();
        RecordedErrors.Clear();
        Commit("0");
        // Declining the demo database leaves SQL Express not installed.
        Assert.False(DPDatabaseOption.SQLExpressIsInstalled());
    }
}
