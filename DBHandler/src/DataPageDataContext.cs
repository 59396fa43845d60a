using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Windows.Forms;

namespace DBHandler
{
	/// <summary>
	/// The DataPage database. The ADO.NET provider of its connection is named by the application
	/// setting DBHandler.ProviderName (an invariant name of DbProviderFactories), System.Data.SqlClient
	/// when it is not set.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="DataPage")]
	public partial class DataPageDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// Owner of the lock this context holds, null while it holds none.
		/// </summary>
		private string _lockOwner;

		public DataPageDataContext(string connection) :
				base(CreateConnection(connection), mappingSource)
		{
		}

		public DPDatabaseOption DatabaseOption { get; set; }

		private static DbConnection CreateConnection(string connectionString)
		{
			string providerName = ConfigurationManager.AppSettings["DBHandler.ProviderName"] ?? "System.Data.SqlClient";
			DbConnection connection = DbProviderFactories.GetFactory(providerName).CreateConnection();
			connection.ConnectionString = connectionString;
			return connection;
		}

		/// <summary>
		/// Takes the lock on all tables for the owner, by writing the one lock record. Fails while
		/// another owner holds it; an owner may take its own lock again.
		/// </summary>
		public void LockAllTables(string owner)
		{
			string holder = this.ExecuteQuery<string>("SELECT [Owner] FROM [dbo].[Table_Lock]").FirstOrDefault();
			if (holder != null && holder != owner)
			{
				throw new Exception(string.Format("The database is locked by {0}.", holder));
			}
			if (holder == null)
			{
				this.ExecuteCommand("INSERT INTO [dbo].[Table_Lock] ([Lock_ID], [Owner]) VALUES (1, {0})", owner);
			}
			_lockOwner = owner;
		}

		public void UnlockAllTables()
		{
			this.ExecuteCommand("DELETE FROM [dbo].[Table_Lock] WHERE [Owner] = {0}", _lockOwner);
			_lockOwner = null;
		}

		/// <summary>
		/// A new File row holding the file's name and bytes, inserted on the next SubmitChanges;
		/// null when there is no such file.
		/// </summary>
		public File UploadFile(string path)
		{
			if (!System.IO.File.Exists(path))
			{
				return null;
			}
			File file = new File();
			file.File_Name = System.IO.Path.GetFileName(path);
			file.File_Data = new Binary(System.IO.File.ReadAllBytes(path));
			this.Files.InsertOnSubmit(file);
			return file;
		}

		/// <summary>
		/// Lets the user edit the option in a dialog; true, with the option changed, when the user
		/// accepts.
		/// </summary>
		public static bool EditDatabaseOption(ref DPDatabaseOption option)
		{
			using (Form dialog = new Form())
			{
				ComboBox databaseType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 130, Top = 12, Width = 250 };
				databaseType.Items.AddRange(Enum.GetNames(typeof(DPDatabaseType)));
				databaseType.SelectedItem = option.DatabaseType.ToString();
				TextBox connectionPara = new TextBox { Text = option.ConnectionPara, Left = 130, Top = 42, Width = 250 };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 224, Top = 76 };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 305, Top = 76 };
				dialog.Text = "Database";
				dialog.ClientSize = new System.Drawing.Size(392, 110);
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.AcceptButton = ok;
				dialog.CancelButton = cancel;
				dialog.Controls.AddRange(new Control[] {
					new Label { Text = "Database type:", Left = 12, Top = 15, Width = 115 }, databaseType,
					new Label { Text = "Connection:", Left = 12, Top = 45, Width = 115 }, connectionPara, ok, cancel });
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				option.DatabaseType = (DPDatabaseType)Enum.Parse(typeof(DPDatabaseType), (string)databaseType.SelectedItem);
				option.ConnectionPara = connectionPara.Text;
				return true;
			}
		}
	}
}
