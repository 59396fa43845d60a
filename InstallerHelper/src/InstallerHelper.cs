/*
 * Prompts for, runs and configures a local SQL Express server as a custom step of an installer.
 * After the install commits, the Committed handler reads the DEMODATABASEISSELECTED setup
 * parameter. If that parameter is "1" and SQL Express is not found, it asks the user and repeats
 * TryInstallSQLExpress until the server is detected or the user gives up. TryInstallSQLExpress
 * looks for SQLExpr.exe beside the setup source, then in the system folder, then through a file
 * dialog, and runs it to completion. Once a server is present, its TCP support is switched on if
 * it is not already.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;

using Net.DalbeTor.SOLLETIX.Datapage.HelperLib;

namespace InstallerHelper
{
	/// <summary>
	/// RunInstaller(true) lets installer tooling find this class and run its event handlers as
	/// custom actions.
	/// </summary>
	[RunInstaller(true)]
	public class InstallerHelper : Installer
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
		{
		}

		/// <summary>
		/// Every lifecycle event is wired to a handler, but only the Committed handler has a body.
		/// </summary>
		public InstallerHelper()
		{
			InitializeComponent();

			this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_AfterInstall);
			this.AfterRollback += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_AfterRollback);
			this.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_AfterUninstall);
			this.BeforeInstall += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_BeforeInstall);
			this.BeforeRollback += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_BeforeRollback);
			this.BeforeUninstall += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_BeforeUninstall);
			this.Committed += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_Committed);
			this.Committing += new System.Configuration.Install.InstallEventHandler(this.DatapagePlusInstaller_Committing);
			this.Disposed += new System.EventHandler(this.DatapagePlusInstaller_Disposed);	
		}

		private void DatapagePlusInstaller_Disposed(object sender, EventArgs e)
		{ }

		private void DatapagePlusInstaller_Committing(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_Committed(object sender, InstallEventArgs e)
		{
			// Any value other than "1", including null when the parameter is absent, skips the
			// install prompt.
			string sDemoDatabaseIsSelected = Context.Parameters["DEMODATABASEISSELECTED"];
		
			// if user choosed to use local SQLExpress database, but the SQLExpress is not installed, try to install it.
			if (sDemoDatabaseIsSelected == "1")
		    {
				if (!DBHandler.DPDatabaseOption.SQLExpressIsInstalled())
				{
					const string msg = "SQLExpress is requested for running Datapage+ with local database, do you want to install it right now?";
					const string cap = "Install SQLExpress";

					if (DialogResult.Yes == MessageBox.Show(msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						// SQL Express is checked again before each attempt. Retry tries the
						// install again. Ignore leaves the loop and still reaches the TCP step.
						// Abort returns at once and skips the TCP step.
						while (!DBHandler.DPDatabaseOption.SQLExpressIsInstalled())
						{
							if (!TryInstallSQLExpress() || !DBHandler.DPDatabaseOption.SQLExpressIsInstalled())
							{
								const string failedMsg = "Failed to install SQLExpress.";
								const string failedCap = "Install SQLExpress Failed";
						
								DialogResult retVal = MessageBox.Show(failedMsg, failedCap, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
								if (retVal == System.Windows.Forms.DialogResult.Ignore)
									break;
								else if (retVal == System.Windows.Forms.DialogResult.Abort)
									return;
							}
						}
					}
				}
			}

			// after we make sure the SQLExpress is installed, we need to enable its tcp protocol.
			if (DBHandler.DPDatabaseOption.SQLExpressIsInstalled() && !DBHandler.DPDatabaseOption.SQLExpressIsSupportingTCPProtocol())
			{
				// This runs whether the server was already present or was installed just now. If
				// the user answered No or chose Ignore without a successful install, the condition
				// above is false and nothing happens.
				DBHandler.DPDatabaseOption.TryToEnableSQLExpressTCPSupport();
			}

			ExceptionHandler.ShowErrorMessageBox("Failed");
		}

		private void DatapagePlusInstaller_BeforeUninstall(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_BeforeRollback(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_BeforeInstall(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_AfterUninstall(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_AfterRollback(object sender, InstallEventArgs e)
		{}

		private void DatapagePlusInstaller_AfterInstall(object sender, InstallEventArgs e)
		{}

		/// <summary>
		/// Returns false if the user cancels the file dialog. Otherwise it returns whatever the SQL
		/// Express check reports after the installer process exits.
		/// </summary>
		private bool TryInstallSQLExpress()
		{
			string originalDatabase = Context.Parameters["OriginalDatabase"];
		
			if (originalDatabase != "")
			{
				// For example, "C:\Setup\App.msi" becomes "C:\Setup\", so the installer is looked
				// for at "C:\Setup\SQLExpr\SQLExpr.exe".
				originalDatabase = Path.GetDirectoryName(originalDatabase) + @"\";
			}

			MessageBox.Show("MsiPath=" + originalDatabase);

			// The system folder location is used only when there is no existing source directory.
			String SQLExpressPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), @"SQLExpr.exe");

			if (originalDatabase != "" && Directory.Exists(originalDatabase))
				SQLExpressPath = originalDatabase + @"SQLExpr\SQLExpr.exe";

			if (!File.Exists(SQLExpressPath))
			{
				OpenFileDialog open = new OpenFileDialog();

				// Any exception from setting the initial file name is ignored, so the dialog still
				// opens.
				try
				{
					open.FileName = SQLExpressPath;
				}
				catch (Exception)
				{
				}

				open.Filter = "SQLExpress Installer (SQLExpr.exe)|SQLExpr.exe";

				if (open.ShowDialog() != DialogResult.OK) return false;

				SQLExpressPath = open.FileName;
			}

			// WaitForExit blocks until the external setup closes, so the check that follows sees
			// its outcome.
			using (System.Diagnostics.Process sqlExpressInstall = System.Diagnostics.Process.Start(SQLExpressPath))
			{
				sqlExpressInstall.WaitForExit();
			}

			return DBHandler.DPDatabaseOption.SQLExpressIsInstalled();
		}
	}
}
