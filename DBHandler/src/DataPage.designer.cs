// LINQ to SQL attribute mapping of the DataPage database (DataPage.sql): the context's tables and their entity classes.
#pragma warning disable 1591
namespace DBHandler
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	public partial class DataPageDataContext
	{
		public System.Data.Linq.Table<File> Files
		{
			get
			{
				return this.GetTable<File>();
			}
		}

		public System.Data.Linq.Table<Part> Parts
		{
			get
			{
				return this.GetTable<Part>();
			}
		}

		public System.Data.Linq.Table<Transaction> Transactions
		{
			get
			{
				return this.GetTable<Transaction>();
			}
		}

		public System.Data.Linq.Table<Transform> Transforms
		{
			get
			{
				return this.GetTable<Transform>();
			}
		}

		public System.Data.Linq.Table<Part_Alignment> Part_Alignments
		{
			get
			{
				return this.GetTable<Part_Alignment>();
			}
		}

		public System.Data.Linq.Table<Point3D> Point3Ds
		{
			get
			{
				return this.GetTable<Point3D>();
			}
		}

		public System.Data.Linq.Table<Vector3D> Vector3Ds
		{
			get
			{
				return this.GetTable<Vector3D>();
			}
		}

		public System.Data.Linq.Table<Part_Feature> Part_Features
		{
			get
			{
				return this.GetTable<Part_Feature>();
			}
		}

		public System.Data.Linq.Table<Part_Feature_Ext> Part_Feature_Exts
		{
			get
			{
				return this.GetTable<Part_Feature_Ext>();
			}
		}

		public System.Data.Linq.Table<Part_Dim_Feat> Part_Dim_Feats
		{
			get
			{
				return this.GetTable<Part_Dim_Feat>();
			}
		}

		public System.Data.Linq.Table<Part_Dim_Feat_Ext> Part_Dim_Feat_Exts
		{
			get
			{
				return this.GetTable<Part_Dim_Feat_Ext>();
			}
		}

		public System.Data.Linq.Table<Variable> Variables
		{
			get
			{
				return this.GetTable<Variable>();
			}
		}

		public System.Data.Linq.Table<Variable_Nominal> Variable_Nominals
		{
			get
			{
				return this.GetTable<Variable_Nominal>();
			}
		}

		public System.Data.Linq.Table<Transaction_Data> Transaction_Datas
		{
			get
			{
				return this.GetTable<Transaction_Data>();
			}
		}

		public System.Data.Linq.Table<Part_Trace_Name> Part_Trace_Names
		{
			get
			{
				return this.GetTable<Part_Trace_Name>();
			}
		}

		public System.Data.Linq.Table<Trace_Value> Trace_Values
		{
			get
			{
				return this.GetTable<Trace_Value>();
			}
		}

		public System.Data.Linq.Table<Transaction_Trace_Data> Transaction_Trace_Datas
		{
			get
			{
				return this.GetTable<Transaction_Trace_Data>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.File")]
	public partial class File
	{
		private int _SID;
		private string _File_Name;
		private System.Data.Linq.Binary _File_Data;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_File_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string File_Name
		{
			get
			{
				return this._File_Name;
			}
			set
			{
				this._File_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_File_Data", DbType="VarBinary(MAX)", CanBeNull=true, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary File_Data
		{
			get
			{
				return this._File_Data;
			}
			set
			{
				this._File_Data = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part")]
	public partial class Part
	{
		private int _SID;
		private string _Part_Name;
		private bool _Part_Deleted;
		private System.Nullable<int> _Solid_Xaml_File_SID;
		private System.Nullable<int> _Wireframe_Xaml_File_SID;
		private EntityRef<File> _SolidXamlFile;
		private EntityRef<File> _WireframeXamlFile;

		public Part()
		{
			this._SolidXamlFile = default(EntityRef<File>);
			this._WireframeXamlFile = default(EntityRef<File>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Part_Name
		{
			get
			{
				return this._Part_Name;
			}
			set
			{
				this._Part_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Deleted", DbType="Bit NOT NULL")]
		public bool Part_Deleted
		{
			get
			{
				return this._Part_Deleted;
			}
			set
			{
				this._Part_Deleted = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Solid_Xaml_File_SID", DbType="Int")]
		public System.Nullable<int> Solid_Xaml_File_SID
		{
			get
			{
				return this._Solid_Xaml_File_SID;
			}
			set
			{
				this._Solid_Xaml_File_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Wireframe_Xaml_File_SID", DbType="Int")]
		public System.Nullable<int> Wireframe_Xaml_File_SID
		{
			get
			{
				return this._Wireframe_Xaml_File_SID;
			}
			set
			{
				this._Wireframe_Xaml_File_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="File_Part_SolidXamlFile", Storage="_SolidXamlFile", ThisKey="Solid_Xaml_File_SID", OtherKey="SID", IsForeignKey=true)]
		public File SolidXamlFile
		{
			get
			{
				return this._SolidXamlFile.Entity;
			}
			set
			{
				this._SolidXamlFile.Entity = value;
				this._Solid_Xaml_File_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="File_Part_WireframeXamlFile", Storage="_WireframeXamlFile", ThisKey="Wireframe_Xaml_File_SID", OtherKey="SID", IsForeignKey=true)]
		public File WireframeXamlFile
		{
			get
			{
				return this._WireframeXamlFile.Entity;
			}
			set
			{
				this._WireframeXamlFile.Entity = value;
				this._Wireframe_Xaml_File_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transaction")]
	public partial class Transaction
	{
		private int _SID;
		private int _Part_SID;
		private System.Nullable<System.DateTime> _Transaction_Date;
		private EntityRef<Part> _Part;

		public Transaction()
		{
			this._Part = default(EntityRef<Part>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transaction_Date", DbType="DateTime")]
		public System.Nullable<System.DateTime> Transaction_Date
		{
			get
			{
				return this._Transaction_Date;
			}
			set
			{
				this._Transaction_Date = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Transaction_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transform")]
	public partial class Transform
	{
		private int _SID;
		private System.Nullable<double> _Data00;
		private System.Nullable<double> _Data01;
		private System.Nullable<double> _Data02;
		private System.Nullable<double> _Data10;
		private System.Nullable<double> _Data11;
		private System.Nullable<double> _Data12;
		private System.Nullable<double> _Data20;
		private System.Nullable<double> _Data21;
		private System.Nullable<double> _Data22;
		private System.Nullable<double> _Data30;
		private System.Nullable<double> _Data31;
		private System.Nullable<double> _Data32;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data00", DbType="Float")]
		public System.Nullable<double> Data00
		{
			get
			{
				return this._Data00;
			}
			set
			{
				this._Data00 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data01", DbType="Float")]
		public System.Nullable<double> Data01
		{
			get
			{
				return this._Data01;
			}
			set
			{
				this._Data01 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data02", DbType="Float")]
		public System.Nullable<double> Data02
		{
			get
			{
				return this._Data02;
			}
			set
			{
				this._Data02 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data10", DbType="Float")]
		public System.Nullable<double> Data10
		{
			get
			{
				return this._Data10;
			}
			set
			{
				this._Data10 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data11", DbType="Float")]
		public System.Nullable<double> Data11
		{
			get
			{
				return this._Data11;
			}
			set
			{
				this._Data11 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data12", DbType="Float")]
		public System.Nullable<double> Data12
		{
			get
			{
				return this._Data12;
			}
			set
			{
				this._Data12 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data20", DbType="Float")]
		public System.Nullable<double> Data20
		{
			get
			{
				return this._Data20;
			}
			set
			{
				this._Data20 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data21", DbType="Float")]
		public System.Nullable<double> Data21
		{
			get
			{
				return this._Data21;
			}
			set
			{
				this._Data21 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data22", DbType="Float")]
		public System.Nullable<double> Data22
		{
			get
			{
				return this._Data22;
			}
			set
			{
				this._Data22 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data30", DbType="Float")]
		public System.Nullable<double> Data30
		{
			get
			{
				return this._Data30;
			}
			set
			{
				this._Data30 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data31", DbType="Float")]
		public System.Nullable<double> Data31
		{
			get
			{
				return this._Data31;
			}
			set
			{
				this._Data31 = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data32", DbType="Float")]
		public System.Nullable<double> Data32
		{
			get
			{
				return this._Data32;
			}
			set
			{
				this._Data32 = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Alignment")]
	public partial class Part_Alignment
	{
		private int _SID;
		private int _Part_SID;
		private string _Name;
		private System.Nullable<int> _CadToPart_Transform_SID;
		private System.Nullable<int> _MachineToPart_Transform_SID;
		private EntityRef<Part> _Part;
		private EntityRef<Transform> _Transform;
		private EntityRef<Transform> _Transform1;

		public Part_Alignment()
		{
			this._Part = default(EntityRef<Part>);
			this._Transform = default(EntityRef<Transform>);
			this._Transform1 = default(EntityRef<Transform>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				this._Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CadToPart_Transform_SID", DbType="Int")]
		public System.Nullable<int> CadToPart_Transform_SID
		{
			get
			{
				return this._CadToPart_Transform_SID;
			}
			set
			{
				this._CadToPart_Transform_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MachineToPart_Transform_SID", DbType="Int")]
		public System.Nullable<int> MachineToPart_Transform_SID
		{
			get
			{
				return this._MachineToPart_Transform_SID;
			}
			set
			{
				this._MachineToPart_Transform_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Part_Alignment_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transform_Part_Alignment_Transform", Storage="_Transform", ThisKey="CadToPart_Transform_SID", OtherKey="SID", IsForeignKey=true)]
		public Transform Transform
		{
			get
			{
				return this._Transform.Entity;
			}
			set
			{
				this._Transform.Entity = value;
				this._CadToPart_Transform_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transform_Part_Alignment_Transform1", Storage="_Transform1", ThisKey="MachineToPart_Transform_SID", OtherKey="SID", IsForeignKey=true)]
		public Transform Transform1
		{
			get
			{
				return this._Transform1.Entity;
			}
			set
			{
				this._Transform1.Entity = value;
				this._MachineToPart_Transform_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Point3D")]
	public partial class Point3D
	{
		private int _SID;
		private System.Nullable<double> _X;
		private System.Nullable<double> _Y;
		private System.Nullable<double> _Z;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_X", DbType="Float")]
		public System.Nullable<double> X
		{
			get
			{
				return this._X;
			}
			set
			{
				this._X = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Y", DbType="Float")]
		public System.Nullable<double> Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				this._Y = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Z", DbType="Float")]
		public System.Nullable<double> Z
		{
			get
			{
				return this._Z;
			}
			set
			{
				this._Z = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Vector3D")]
	public partial class Vector3D
	{
		private int _SID;
		private System.Nullable<double> _I;
		private System.Nullable<double> _J;
		private System.Nullable<double> _K;

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_I", DbType="Float")]
		public System.Nullable<double> I
		{
			get
			{
				return this._I;
			}
			set
			{
				this._I = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_J", DbType="Float")]
		public System.Nullable<double> J
		{
			get
			{
				return this._J;
			}
			set
			{
				this._J = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_K", DbType="Float")]
		public System.Nullable<double> K
		{
			get
			{
				return this._K;
			}
			set
			{
				this._K = value;
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Feature")]
	public partial class Part_Feature
	{
		private int _SID;
		private int _Part_SID;
		private string _Feature_Name;
		private System.Nullable<int> _Feature_Type;
		private EntityRef<Part> _Part;
		private EntityRef<Part_Feature_Ext> _Part_Feature_Ext;

		public Part_Feature()
		{
			this._Part = default(EntityRef<Part>);
			this._Part_Feature_Ext = default(EntityRef<Part_Feature_Ext>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Feature_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Feature_Name
		{
			get
			{
				return this._Feature_Name;
			}
			set
			{
				this._Feature_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Feature_Type", DbType="Int")]
		public System.Nullable<int> Feature_Type
		{
			get
			{
				return this._Feature_Type;
			}
			set
			{
				this._Feature_Type = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Part_Feature_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Feature_Part_Feature_Ext", Storage="_Part_Feature_Ext", ThisKey="SID", OtherKey="Part_Feature_SID", IsUnique=true, IsForeignKey=false)]
		public Part_Feature_Ext Part_Feature_Ext
		{
			get
			{
				return this._Part_Feature_Ext.Entity;
			}
			set
			{
				Part_Feature_Ext previousValue = this._Part_Feature_Ext.Entity;
				if (previousValue != value || this._Part_Feature_Ext.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Part_Feature_Ext.Entity = null;
						previousValue.Part_Feature = null;
					}
					this._Part_Feature_Ext.Entity = value;
					if (value != null)
					{
						value.Part_Feature = this;
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Feature_Ext")]
	public partial class Part_Feature_Ext
	{
		private int _Part_Feature_SID;
		private System.Nullable<int> _Part_Alignment_SID;
		private System.Nullable<int> _Theo_Centroid_SID;
		private System.Nullable<int> _Theo_End_Point_SID;
		private System.Nullable<int> _Theo_Start_Point_SID;
		private System.Nullable<int> _Theo_Vector_SID;
		private EntityRef<Part_Alignment> _Part_Alignment;
		private EntityRef<Point3D> _Point3D;
		private EntityRef<Point3D> _Point3D1;
		private EntityRef<Point3D> _Point3D2;
		private EntityRef<Vector3D> _Vector3D;
		private EntityRef<Part_Feature> _Part_Feature;

		public Part_Feature_Ext()
		{
			this._Part_Alignment = default(EntityRef<Part_Alignment>);
			this._Point3D = default(EntityRef<Point3D>);
			this._Point3D1 = default(EntityRef<Point3D>);
			this._Point3D2 = default(EntityRef<Point3D>);
			this._Vector3D = default(EntityRef<Vector3D>);
			this._Part_Feature = default(EntityRef<Part_Feature>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Feature_SID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Part_Feature_SID
		{
			get
			{
				return this._Part_Feature_SID;
			}
			set
			{
				this._Part_Feature_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Alignment_SID", DbType="Int")]
		public System.Nullable<int> Part_Alignment_SID
		{
			get
			{
				return this._Part_Alignment_SID;
			}
			set
			{
				this._Part_Alignment_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Theo_Centroid_SID", DbType="Int")]
		public System.Nullable<int> Theo_Centroid_SID
		{
			get
			{
				return this._Theo_Centroid_SID;
			}
			set
			{
				this._Theo_Centroid_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Theo_End_Point_SID", DbType="Int")]
		public System.Nullable<int> Theo_End_Point_SID
		{
			get
			{
				return this._Theo_End_Point_SID;
			}
			set
			{
				this._Theo_End_Point_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Theo_Start_Point_SID", DbType="Int")]
		public System.Nullable<int> Theo_Start_Point_SID
		{
			get
			{
				return this._Theo_Start_Point_SID;
			}
			set
			{
				this._Theo_Start_Point_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Theo_Vector_SID", DbType="Int")]
		public System.Nullable<int> Theo_Vector_SID
		{
			get
			{
				return this._Theo_Vector_SID;
			}
			set
			{
				this._Theo_Vector_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Alignment_Part_Feature_Ext_Part_Alignment", Storage="_Part_Alignment", ThisKey="Part_Alignment_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Alignment Part_Alignment
		{
			get
			{
				return this._Part_Alignment.Entity;
			}
			set
			{
				this._Part_Alignment.Entity = value;
				this._Part_Alignment_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Point3D_Part_Feature_Ext_Point3D", Storage="_Point3D", ThisKey="Theo_Centroid_SID", OtherKey="SID", IsForeignKey=true)]
		public Point3D Point3D
		{
			get
			{
				return this._Point3D.Entity;
			}
			set
			{
				this._Point3D.Entity = value;
				this._Theo_Centroid_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Point3D_Part_Feature_Ext_Point3D1", Storage="_Point3D1", ThisKey="Theo_End_Point_SID", OtherKey="SID", IsForeignKey=true)]
		public Point3D Point3D1
		{
			get
			{
				return this._Point3D1.Entity;
			}
			set
			{
				this._Point3D1.Entity = value;
				this._Theo_End_Point_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Point3D_Part_Feature_Ext_Point3D2", Storage="_Point3D2", ThisKey="Theo_Start_Point_SID", OtherKey="SID", IsForeignKey=true)]
		public Point3D Point3D2
		{
			get
			{
				return this._Point3D2.Entity;
			}
			set
			{
				this._Point3D2.Entity = value;
				this._Theo_Start_Point_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Vector3D_Part_Feature_Ext_Vector3D", Storage="_Vector3D", ThisKey="Theo_Vector_SID", OtherKey="SID", IsForeignKey=true)]
		public Vector3D Vector3D
		{
			get
			{
				return this._Vector3D.Entity;
			}
			set
			{
				this._Vector3D.Entity = value;
				this._Theo_Vector_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Feature_Part_Feature_Ext", Storage="_Part_Feature", ThisKey="Part_Feature_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Feature Part_Feature
		{
			get
			{
				return this._Part_Feature.Entity;
			}
			set
			{
				Part_Feature previousValue = this._Part_Feature.Entity;
				if (previousValue != value || this._Part_Feature.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Part_Feature.Entity = null;
						previousValue.Part_Feature_Ext = null;
					}
					this._Part_Feature.Entity = value;
					if (value != null)
					{
						value.Part_Feature_Ext = this;
						this._Part_Feature_SID = value.SID;
					}
					else
					{
						this._Part_Feature_SID = default(int);
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Dim_Feat")]
	public partial class Part_Dim_Feat
	{
		private int _SID;
		private int _Part_SID;
		private string _Dimension_Name;
		private System.Nullable<int> _Feature_Type;
		private string _Feature_Name;
		private string _Feature_Name2;
		private EntityRef<Part> _Part;
		private EntityRef<Part_Dim_Feat_Ext> _Part_Dim_Feat_Ext;

		public Part_Dim_Feat()
		{
			this._Part = default(EntityRef<Part>);
			this._Part_Dim_Feat_Ext = default(EntityRef<Part_Dim_Feat_Ext>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Dimension_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Dimension_Name
		{
			get
			{
				return this._Dimension_Name;
			}
			set
			{
				this._Dimension_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Feature_Type", DbType="Int")]
		public System.Nullable<int> Feature_Type
		{
			get
			{
				return this._Feature_Type;
			}
			set
			{
				this._Feature_Type = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Feature_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Feature_Name
		{
			get
			{
				return this._Feature_Name;
			}
			set
			{
				this._Feature_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Feature_Name2", DbType="NVarChar(100)", CanBeNull=true)]
		public string Feature_Name2
		{
			get
			{
				return this._Feature_Name2;
			}
			set
			{
				this._Feature_Name2 = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Part_Dim_Feat_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Dim_Feat_Part_Dim_Feat_Ext", Storage="_Part_Dim_Feat_Ext", ThisKey="SID", OtherKey="Part_Dim_Feat_SID", IsUnique=true, IsForeignKey=false)]
		public Part_Dim_Feat_Ext Part_Dim_Feat_Ext
		{
			get
			{
				return this._Part_Dim_Feat_Ext.Entity;
			}
			set
			{
				Part_Dim_Feat_Ext previousValue = this._Part_Dim_Feat_Ext.Entity;
				if (previousValue != value || this._Part_Dim_Feat_Ext.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Part_Dim_Feat_Ext.Entity = null;
						previousValue.Part_Dim_Feat = null;
					}
					this._Part_Dim_Feat_Ext.Entity = value;
					if (value != null)
					{
						value.Part_Dim_Feat = this;
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Dim_Feat_Ext")]
	public partial class Part_Dim_Feat_Ext
	{
		private int _Part_Dim_Feat_SID;
		private System.Nullable<int> _Part_Alignment_SID;
		private System.Nullable<int> _Part_Feature_SID;
		private System.Nullable<int> _Part_Feature2_SID;
		private EntityRef<Part_Alignment> _Part_Alignment;
		private EntityRef<Part_Feature> _Part_Feature;
		private EntityRef<Part_Feature> _Part_Feature1;
		private EntityRef<Part_Dim_Feat> _Part_Dim_Feat;

		public Part_Dim_Feat_Ext()
		{
			this._Part_Alignment = default(EntityRef<Part_Alignment>);
			this._Part_Feature = default(EntityRef<Part_Feature>);
			this._Part_Feature1 = default(EntityRef<Part_Feature>);
			this._Part_Dim_Feat = default(EntityRef<Part_Dim_Feat>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Dim_Feat_SID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Part_Dim_Feat_SID
		{
			get
			{
				return this._Part_Dim_Feat_SID;
			}
			set
			{
				this._Part_Dim_Feat_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Alignment_SID", DbType="Int")]
		public System.Nullable<int> Part_Alignment_SID
		{
			get
			{
				return this._Part_Alignment_SID;
			}
			set
			{
				this._Part_Alignment_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Feature_SID", DbType="Int")]
		public System.Nullable<int> Part_Feature_SID
		{
			get
			{
				return this._Part_Feature_SID;
			}
			set
			{
				this._Part_Feature_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Feature2_SID", DbType="Int")]
		public System.Nullable<int> Part_Feature2_SID
		{
			get
			{
				return this._Part_Feature2_SID;
			}
			set
			{
				this._Part_Feature2_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Alignment_Part_Dim_Feat_Ext_Part_Alignment", Storage="_Part_Alignment", ThisKey="Part_Alignment_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Alignment Part_Alignment
		{
			get
			{
				return this._Part_Alignment.Entity;
			}
			set
			{
				this._Part_Alignment.Entity = value;
				this._Part_Alignment_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Feature_Part_Dim_Feat_Ext_Part_Feature", Storage="_Part_Feature", ThisKey="Part_Feature_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Feature Part_Feature
		{
			get
			{
				return this._Part_Feature.Entity;
			}
			set
			{
				this._Part_Feature.Entity = value;
				this._Part_Feature_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Feature_Part_Dim_Feat_Ext_Part_Feature1", Storage="_Part_Feature1", ThisKey="Part_Feature2_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Feature Part_Feature1
		{
			get
			{
				return this._Part_Feature1.Entity;
			}
			set
			{
				this._Part_Feature1.Entity = value;
				this._Part_Feature2_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Dim_Feat_Part_Dim_Feat_Ext", Storage="_Part_Dim_Feat", ThisKey="Part_Dim_Feat_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Dim_Feat Part_Dim_Feat
		{
			get
			{
				return this._Part_Dim_Feat.Entity;
			}
			set
			{
				Part_Dim_Feat previousValue = this._Part_Dim_Feat.Entity;
				if (previousValue != value || this._Part_Dim_Feat.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Part_Dim_Feat.Entity = null;
						previousValue.Part_Dim_Feat_Ext = null;
					}
					this._Part_Dim_Feat.Entity = value;
					if (value != null)
					{
						value.Part_Dim_Feat_Ext = this;
						this._Part_Dim_Feat_SID = value.SID;
					}
					else
					{
						this._Part_Dim_Feat_SID = default(int);
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Variable")]
	public partial class Variable
	{
		private int _SID;
		private System.Nullable<int> _Part_Dim_Feat_SID;
		private string _Variable_Name;
		private EntityRef<Part_Dim_Feat> _Part_Dim_Feat;
		private EntityRef<Variable_Nominal> _Variable_Nominal;

		public Variable()
		{
			this._Part_Dim_Feat = default(EntityRef<Part_Dim_Feat>);
			this._Variable_Nominal = default(EntityRef<Variable_Nominal>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Dim_Feat_SID", DbType="Int")]
		public System.Nullable<int> Part_Dim_Feat_SID
		{
			get
			{
				return this._Part_Dim_Feat_SID;
			}
			set
			{
				this._Part_Dim_Feat_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Variable_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Variable_Name
		{
			get
			{
				return this._Variable_Name;
			}
			set
			{
				this._Variable_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Dim_Feat_Variable_Part_Dim_Feat", Storage="_Part_Dim_Feat", ThisKey="Part_Dim_Feat_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Dim_Feat Part_Dim_Feat
		{
			get
			{
				return this._Part_Dim_Feat.Entity;
			}
			set
			{
				this._Part_Dim_Feat.Entity = value;
				this._Part_Dim_Feat_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Variable_Variable_Nominal", Storage="_Variable_Nominal", ThisKey="SID", OtherKey="Variable_SID", IsUnique=true, IsForeignKey=false)]
		public Variable_Nominal Variable_Nominal
		{
			get
			{
				return this._Variable_Nominal.Entity;
			}
			set
			{
				Variable_Nominal previousValue = this._Variable_Nominal.Entity;
				if (previousValue != value || this._Variable_Nominal.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Variable_Nominal.Entity = null;
						previousValue.Variable = null;
					}
					this._Variable_Nominal.Entity = value;
					if (value != null)
					{
						value.Variable = this;
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Variable_Nominal")]
	public partial class Variable_Nominal
	{
		private int _Variable_SID;
		private System.Nullable<double> _Nominal;
		private System.Nullable<double> _Upper_Tolerance;
		private System.Nullable<double> _Lower_Tolerance;
		private EntityRef<Variable> _Variable;

		public Variable_Nominal()
		{
			this._Variable = default(EntityRef<Variable>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Variable_SID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int Variable_SID
		{
			get
			{
				return this._Variable_SID;
			}
			set
			{
				this._Variable_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Nominal", DbType="Float")]
		public System.Nullable<double> Nominal
		{
			get
			{
				return this._Nominal;
			}
			set
			{
				this._Nominal = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Upper_Tolerance", DbType="Float")]
		public System.Nullable<double> Upper_Tolerance
		{
			get
			{
				return this._Upper_Tolerance;
			}
			set
			{
				this._Upper_Tolerance = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lower_Tolerance", DbType="Float")]
		public System.Nullable<double> Lower_Tolerance
		{
			get
			{
				return this._Lower_Tolerance;
			}
			set
			{
				this._Lower_Tolerance = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Variable_Variable_Nominal", Storage="_Variable", ThisKey="Variable_SID", OtherKey="SID", IsForeignKey=true)]
		public Variable Variable
		{
			get
			{
				return this._Variable.Entity;
			}
			set
			{
				Variable previousValue = this._Variable.Entity;
				if (previousValue != value || this._Variable.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Variable.Entity = null;
						previousValue.Variable_Nominal = null;
					}
					this._Variable.Entity = value;
					if (value != null)
					{
						value.Variable_Nominal = this;
						this._Variable_SID = value.SID;
					}
					else
					{
						this._Variable_SID = default(int);
					}
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transaction_Data")]
	public partial class Transaction_Data
	{
		private int _SID;
		private int _Transaction_SID;
		private int _Variable_SID;
		private System.Nullable<double> _Data_Value;
		private EntityRef<Transaction> _Transaction;
		private EntityRef<Variable> _Variable;

		public Transaction_Data()
		{
			this._Transaction = default(EntityRef<Transaction>);
			this._Variable = default(EntityRef<Variable>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transaction_SID", DbType="Int NOT NULL")]
		public int Transaction_SID
		{
			get
			{
				return this._Transaction_SID;
			}
			set
			{
				this._Transaction_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Variable_SID", DbType="Int NOT NULL")]
		public int Variable_SID
		{
			get
			{
				return this._Variable_SID;
			}
			set
			{
				this._Variable_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Data_Value", DbType="Float")]
		public System.Nullable<double> Data_Value
		{
			get
			{
				return this._Data_Value;
			}
			set
			{
				this._Data_Value = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaction_Transaction_Data_Transaction", Storage="_Transaction", ThisKey="Transaction_SID", OtherKey="SID", IsForeignKey=true)]
		public Transaction Transaction
		{
			get
			{
				return this._Transaction.Entity;
			}
			set
			{
				this._Transaction.Entity = value;
				this._Transaction_SID = value != null ? value.SID : default(int);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Variable_Transaction_Data_Variable", Storage="_Variable", ThisKey="Variable_SID", OtherKey="SID", IsForeignKey=true)]
		public Variable Variable
		{
			get
			{
				return this._Variable.Entity;
			}
			set
			{
				this._Variable.Entity = value;
				this._Variable_SID = value != null ? value.SID : default(int);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Part_Trace_Name")]
	public partial class Part_Trace_Name
	{
		private int _SID;
		private int _Part_SID;
		private string _Trace_Name;
		private EntityRef<Part> _Part;

		public Part_Trace_Name()
		{
			this._Part = default(EntityRef<Part>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Trace_Name", DbType="NVarChar(100)", CanBeNull=true)]
		public string Trace_Name
		{
			get
			{
				return this._Trace_Name;
			}
			set
			{
				this._Trace_Name = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Part_Trace_Name_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Trace_Value")]
	public partial class Trace_Value
	{
		private int _SID;
		private int _Part_SID;
		private string _Trace_Value1;
		private EntityRef<Part> _Part;

		public Trace_Value()
		{
			this._Part = default(EntityRef<Part>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_SID", DbType="Int NOT NULL")]
		public int Part_SID
		{
			get
			{
				return this._Part_SID;
			}
			set
			{
				this._Part_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Trace_Value", Storage="_Trace_Value1", DbType="NVarChar(100)", CanBeNull=true)]
		public string Trace_Value1
		{
			get
			{
				return this._Trace_Value1;
			}
			set
			{
				this._Trace_Value1 = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Trace_Value_Part", Storage="_Part", ThisKey="Part_SID", OtherKey="SID", IsForeignKey=true)]
		public Part Part
		{
			get
			{
				return this._Part.Entity;
			}
			set
			{
				this._Part.Entity = value;
				this._Part_SID = value != null ? value.SID : default(int);
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Transaction_Trace_Data")]
	public partial class Transaction_Trace_Data
	{
		private int _SID;
		private System.Nullable<int> _Transaction_SID;
		private System.Nullable<int> _Part_Trace_Name_SID;
		private System.Nullable<int> _Trace_Value_SID;
		private EntityRef<Transaction> _Transaction;
		private EntityRef<Part_Trace_Name> _Part_Trace_Name;
		private EntityRef<Trace_Value> _Trace_Value;

		public Transaction_Trace_Data()
		{
			this._Transaction = default(EntityRef<Transaction>);
			this._Part_Trace_Name = default(EntityRef<Part_Trace_Name>);
			this._Trace_Value = default(EntityRef<Trace_Value>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SID
		{
			get
			{
				return this._SID;
			}
			set
			{
				this._SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Transaction_SID", DbType="Int")]
		public System.Nullable<int> Transaction_SID
		{
			get
			{
				return this._Transaction_SID;
			}
			set
			{
				this._Transaction_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Part_Trace_Name_SID", DbType="Int")]
		public System.Nullable<int> Part_Trace_Name_SID
		{
			get
			{
				return this._Part_Trace_Name_SID;
			}
			set
			{
				this._Part_Trace_Name_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Trace_Value_SID", DbType="Int")]
		public System.Nullable<int> Trace_Value_SID
		{
			get
			{
				return this._Trace_Value_SID;
			}
			set
			{
				this._Trace_Value_SID = value;
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Transaction_Transaction_Trace_Data_Transaction", Storage="_Transaction", ThisKey="Transaction_SID", OtherKey="SID", IsForeignKey=true)]
		public Transaction Transaction
		{
			get
			{
				return this._Transaction.Entity;
			}
			set
			{
				this._Transaction.Entity = value;
				this._Transaction_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Part_Trace_Name_Transaction_Trace_Data_Part_Trace_Name", Storage="_Part_Trace_Name", ThisKey="Part_Trace_Name_SID", OtherKey="SID", IsForeignKey=true)]
		public Part_Trace_Name Part_Trace_Name
		{
			get
			{
				return this._Part_Trace_Name.Entity;
			}
			set
			{
				this._Part_Trace_Name.Entity = value;
				this._Part_Trace_Name_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Trace_Value_Transaction_Trace_Data_Trace_Value", Storage="_Trace_Value", ThisKey="Trace_Value_SID", OtherKey="SID", IsForeignKey=true)]
		public Trace_Value Trace_Value
		{
			get
			{
				return this._Trace_Value.Entity;
			}
			set
			{
				this._Trace_Value.Entity = value;
				this._Trace_Value_SID = value != null ? value.SID : default(System.Nullable<int>);
			}
		}
	}

}
#pragma warning restore 1591
