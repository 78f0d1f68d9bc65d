/*
 * Attributes that attach data location metadata to properties and classes. DataLocationAttribute
 * records where a property's value lives and can hold a PDVMagicCustomSQL object, whose
 * identifiers it exposes through its own properties and creates lazily on first assignment.
 * PDVMagicAttribute marks classes, and ValueLocationAttribute names a property. These types only
 * hold data; nothing here reads or applies it.
 */
using System;

namespace Relativity.Kepler.Services
{
	/// <summary>
	/// AllowMultiple lets one property carry several data locations.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	internal class DataLocationAttribute : Attribute
	{
		/// <summary>
		/// Backing object for the four custom SQL properties below; it stays null until a
		/// constructor or one of their setters creates it.
		/// </summary>
		public PDVMagicCustomSQL CustomSQL { get; set; }

		public string CustomSQLIdentifier
		{
			get
			{
				// Without a CustomSQL object the getter reports null instead of creating one, so
				// reading never allocates.
				if(CustomSQL == null)
				{
					return null;
				}

				return CustomSQL.CustomSQLIdentifier;
			}
			set
			{
				// Setters create the object on first use, so named attribute arguments can set
				// identifiers without the custom SQL constructor; assigning even false or null
				// leaves CustomSQL non-null.
				if(CustomSQL == null)
				{
					CustomSQL = new PDVMagicCustomSQL();
				}

				CustomSQL.CustomSQLIdentifier = value;
			}
		}

		public bool IsContextNeededForCustomSQLIdentifier
		{
			get
			{
				if(CustomSQL == null)
				{
					return false;
				}

				return CustomSQL.IsContextNeededForCustomSQLIdentifier;
			}
			set
			{
				if(CustomSQL == null)
				{
					CustomSQL = new PDVMagicCustomSQL();
				}

				CustomSQL.IsContextNeededForCustomSQLIdentifier = value;
			}
		}

		public string CustomSQLTranslatorIdentifier
		{
			get
			{
				if(CustomSQL == null)
				{
					return null;
				}

				return CustomSQL.CustomTranslatorIdentifier;
			}
			set
			{
				if(CustomSQL == null)
				{
					CustomSQL = new PDVMagicCustomSQL();
				}

				CustomSQL.CustomTranslatorIdentifier = value;
			}
		}

		public bool IsContextNeededForCustomTranslatorIdentifier
		{
			get
			{
				if(CustomSQL == null)
				{
					return false;
				}

				return CustomSQL.IsContextNeededForCustomTranslatorIdentifier;
			}
			set
			{
				if(CustomSQL == null)
				{
					CustomSQL = new PDVMagicCustomSQL();
				}

				CustomSQL.IsContextNeededForCustomTranslatorIdentifier = value;
			}
		}

		public string DataSource { get; set; }

		public string DataColumn { get; set; }

		public string FriendlyName { get; set; }

		public Relativity.Services.FieldType FieldType { get; set; }

		public int ArtifactTypeID { get; set; }

		public string ArtifactTypeTableName { get; set; }

		public string ValueLocation { get; set; }

		public string MultipleObjectDataSourceJoinOn { get; set; }
		public string MultipleObjectParentDataSource { get; set; }
		public string MultipleObjectParentDataSourceJoinTo { get; set; }

		public string RelationalTableColumnName { get; set; }
		public string RelationalTableColumnName2 { get; set; }

		public int FieldCodeTypeID { get; set; }

		public string PropertyName { get; set; }

		public string SourceFieldName { get; set; }

		public string SourceFieldArtifactTypeTableName { get; set; }

		public string RelationalTableName { get; set; }

		public bool KeyField { get; set; }

		public bool IsIgnoredForMasterDatabase { get; set; }

		/// <summary>
		/// General constructor: when propertyName is not passed, the compiler fills in the name of
		/// the decorated member, and the optional columns default to empty strings.
		/// </summary>
		public DataLocationAttribute(string dataSource, string dataColumn, string friendlyName, Relativity.Services.FieldType fieldType, int artifactTypeID, string valueLocation = "", string relationalTableColumnName = "", string relationalTableColumnName2 = "", [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			this.DataSource = dataSource;
			this.DataColumn = dataColumn;
			this.FriendlyName = friendlyName;
			this.FieldType = fieldType;
			this.ArtifactTypeID = artifactTypeID;
			this.ValueLocation = valueLocation;
			this.RelationalTableColumnName = relationalTableColumnName;
			this.RelationalTableColumnName2 = relationalTableColumnName2;
			this.PropertyName = propertyName;
		}

		/// <summary>
		/// Multiple-object constructor: FieldType is fixed to MultipleObject and the three join
		/// settings are stored, while CustomSQL stays null.
		/// </summary>
		public DataLocationAttribute(string dataSource, string dataColumn, string friendlyName, int artifactTypeID, string valueLocation, string dataSourceJoinOn, string parentDataSource, string parentDataSourceJoinTo, string relationalTableColumnName = "", string relationalTableColumnName2 = "", [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			this.DataSource = dataSource;
			this.DataColumn = dataColumn;
			this.FriendlyName = friendlyName;
			this.FieldType = Relativity.Services.FieldType.MultipleObject;
			this.ArtifactTypeID = artifactTypeID;
			this.ValueLocation = valueLocation;
			this.MultipleObjectDataSourceJoinOn = dataSourceJoinOn;
			this.MultipleObjectParentDataSource = parentDataSource;
			this.MultipleObjectParentDataSourceJoinTo = parentDataSourceJoinTo;
			this.RelationalTableColumnName = relationalTableColumnName;
			this.RelationalTableColumnName2 = relationalTableColumnName2;
			this.PropertyName = propertyName;
		}

		/// <summary>
		/// Custom SQL constructor: FieldType is fixed to MultipleObject, ArtifactTypeID is left at
		/// zero, and both identifiers are derived from one prefix.
		/// </summary>
		public DataLocationAttribute(string dataSource, string dataColumn, string friendlyName, string customSQLPrefix, string relationalTableColumnName = "", string relationalTableColumnName2 = "", [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
		{
			string customSQLIdentifier, customTranslatorIdentifier;

			this.DataSource = dataSource;
			this.DataColumn = dataColumn;
			this.FieldType = Relativity.Services.FieldType.MultipleObject;
			this.FriendlyName = friendlyName;
			this.RelationalTableColumnName = relationalTableColumnName;
			this.RelationalTableColumnName2 = relationalTableColumnName2;

			//None of the constructors allow a custom SQL gen to be there, so....
			customSQLIdentifier = customSQLPrefix + "_CustomSQL";
			// For prefix "Doc" this gives "Doc_CustomSQL" and "Doc_Translator"; a null prefix
			// concatenates as empty, giving "_CustomSQL" and "_Translator".
			customTranslatorIdentifier = customSQLPrefix + "_Translator";
			this.CustomSQL = new PDVMagicCustomSQL(customSQLIdentifier, customTranslatorIdentifier);
			this.PropertyName = propertyName;
		}

		/// <summary>
		/// Returns only FriendlyName, so attributes with equal friendly names print the same.
		/// </summary>
		public override string ToString()
		{
			return this.FriendlyName;
		}
	}

	/// <summary>
	/// Marker attribute with no state; at most one per class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	internal class PDVMagicAttribute : Attribute
	{
		public PDVMagicAttribute()
		{
		}
	}

	/// <summary>
	/// Serializable holder for custom SQL and translator identifiers and their context flags.
	/// </summary>
	[Serializable()]
	internal class PDVMagicCustomSQL
	{
		internal string CustomSQLIdentifier { get; set; }

		internal bool IsContextNeededForCustomSQLIdentifier { get; set; }

		internal string CustomTranslatorIdentifier { get; set; }

		internal bool IsContextNeededForCustomTranslatorIdentifier { get; set; }

		internal Type BaseType { get; set; }

		internal PDVMagicCustomSQL()
		{

		}

		/// <summary>
		/// Sets only the two identifiers; both context flags stay false and BaseType stays null.
		/// </summary>
		internal PDVMagicCustomSQL(string queryGen, string translator)
		{
			this.CustomSQLIdentifier = queryGen;
			this.CustomTranslatorIdentifier = translator;
		}
	}

	/// <summary>
	/// Records a property name; several may be applied to one property, and its constructor is
	/// internal, so only this assembly can apply it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	internal class ValueLocationAttribute : Attribute
	{
		internal string PropertyName { get; set; }
		internal ValueLocationAttribute(string propertyName)
		{
			this.PropertyName = propertyName;
		}
	}
}
