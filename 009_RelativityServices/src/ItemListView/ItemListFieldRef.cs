using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.Field;

namespace Relativity.Services.ItemListView
{
	/// <summary>
	/// Extends FieldRef with list display, filtering and sorting settings for one column.
	/// </summary>
	[DataContract]
	public class ItemListFieldRef : FieldRef
	{
		[DataMember]
		public bool AllowHtml { get; set; }

		[DataMember]
		public int AvfID { get; set; }

		[DataMember]
		public string ColumnName { get; set; }

		[DataMember]
		public int? ConnectorFieldArtifactID { get; set; }

		[DataMember]
		public List<Guid> SourceFieldArtifactGuids { get; set; }

		[DataMember]
		public string DisplayName { get; set; }

		[DataMember]
		public string HeaderName { get; set; }

		[DataMember]
		public string TrueValue { get; set; }

		[DataMember]
		public string FalseValue { get; set; }

		[DataMember]
		public int FieldTypeID { get; set; }

		[DataMember]
		public string FormatString { get; set; }

		[DataMember]
		public string ItemListType { get; set; }

		[DataMember]
		public bool IsLinked { get; set; }

		[DataMember]
		public bool IsFilterable { get; set; }

		[DataMember]
		public bool IsSortable { get; set; }

		[DataMember]
		public bool IsSystem { get; set; }

		[DataMember]
		public bool IsReflected { get; set; }

		[DataMember]
		public bool IsRelational { get; set; }

		[DataMember]
		public string FriendlyName { get; set; }

		[DataMember]
		public int MaxLength { get; set; }

		[DataMember]
		public string StaticText { get; set; }

		/// <summary>
		/// Width is a string here, while ViewFieldWidthCollection holds integer widths.
		/// </summary>
		[DataMember]
		public string Width { get; set; }

		[DataMember]
		public bool Wrapping { get; set; }

		[DataMember]
		public bool DataGridEnabled { get; set; }

		/// <summary>
		/// Gets or sets glyph filter type. 
		/// Currently the possible filter types are Choice, Code, Date, Decimal, String, Integer and User.
		/// </summary>
		[DataMember]
		public string FilterType { get; set; }

		[DataMember]
		public bool IncludeInTextIndex { get; set; }

		/// <summary>
		/// Gets or sets artifact ID of associated picker view.
		/// </summary>
		[DataMember]
		public int? PopupPickerView { get; set; }

		/// <summary>
		/// Gets or sets artifact ID of associated fieldtree view.
		/// </summary>
		[DataMember]
		public int? FieldTreeView { get; set; }

		/// <summary>
		/// Gets or sets associative object type ID which is for looking up for field width setting.
		/// </summary>
		[DataMember]
		public int? AssociativeObjectTypeID { get; set; }

		/// <summary>
		/// Category is a bare int; its meaning is set outside this type.
		/// </summary>
		[DataMember]
		public int Category { get; set; }

		[DataMember]
		public bool AllowGroupBy { get; set; }

		[DataMember]
		public bool AllowPivot { get; set; }

		[DataMember]
		public bool IsVisible { get; set; }
	}
}
