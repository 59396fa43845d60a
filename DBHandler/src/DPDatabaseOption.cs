using System;
using Microsoft.Win32;
using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;

namespace DBHandler
{
	public enum DPDatabaseType
	{
		/// <summary>
		/// A database of the local SQL Express; ConnectionPara is the database name.
		/// </summary>
		LocalSQLExpress,
		/// <summary>
		/// Any database; ConnectionPara is the whole connection string.
		/// </summary>
		ConnectionString,
	}

	/// <summary>
	/// Which database the application uses, and the local SQL Express checks the installer runs.
	/// </summary>
	public class DPDatabaseOption
	{
		private const string SQLServerKey = @"SOFTWARE\Microsoft\Microsoft SQL Server";
		private const string SQLExpressInstanceName = "SQLEXPRESS";

		public DPDatabaseOption()
		{
			DatabaseType = DPDatabaseType.LocalSQLExpress;
			ConnectionPara = "DataPage";
		}

		public DPDatabaseType DatabaseType { get; set; }

		public string ConnectionPara { get; set; }

		public string GetConnectionString()
		{
			if (DatabaseType == DPDatabaseType.LocalSQLExpress)
			{
				return string.Format(@"Data Source=.\{0};Initial Catalog={1};Integrated Security=True", SQLExpressInstanceName, ConnectionPara);
			}
			return ConnectionPara;
		}

		/// <summary>
		/// The id of the SQL Express instance (such as MSSQL10.SQLEXPRESS) that SQL Server lists
		/// among its instance names; null when it is not installed.
		/// </summary>
		private static string GetSQLExpressInstanceId()
		{
			using (RegistryKey names = Registry.LocalMachine.OpenSubKey(SQLServerKey + @"\Instance Names\SQL"))
			{
				return names == null ? null : names.GetValue(SQLExpressInstanceName) as string;
			}
		}

		private static string GetTcpKey()
		{
			return string.Format(@"{0}\{1}\MSSQLServer\SuperSocketNetLib\Tcp", SQLServerKey, GetSQLExpressInstanceId());
		}

		public static bool SQLExpressIsInstalled()
		{
			return GetSQLExpressInstanceId() != null;
		}

		public static bool SQLExpressIsSupportingTCPProtocol()
		{
			using (RegistryKey tcp = Registry.LocalMachine.OpenSubKey(GetTcpKey()))
			{
				return tcp != null && Convert.ToInt32(tcp.GetValue("Enabled", 0)) == 1;
			}
		}

		/// <summary>
		/// Turns the TCP protocol of the SQL Express instance on; it takes effect when the
		/// service starts again. A failure is recorded in ExceptionHandler and gives false.
		/// </summary>
		public static bool TryToEnableSQLExpressTCPSupport()
		{
			try
			{
				using (RegistryKey tcp = Registry.LocalMachine.CreateSubKey(GetTcpKey()))
				{
					tcp.SetValue("Enabled", 1, RegistryValueKind.DWord);
				}
				return true;
			}
			catch (Exception ex)
			{
				ExceptionHandler.ThrowException(ex);
				return false;
			}
		}
	}
}
