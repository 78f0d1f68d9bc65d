namespace Relativity.Services.FieldMapping
{
	/// <summary>
	/// Catalog description of a field, linking an external name to a workspace field.
	/// </summary>
	public class CatalogInfo
	{
		/// <summary>
		///  Corresponds to the FieldGuid value in EDDSDBO
		/// </summary>
		public System.Guid FieldIdentifier { get; set; }

		///  This field is used to identify the field.
		///  For our use, it will be:
		///     * FriendlyName - Relativity friendly name if it exists, or the System name if it doesn't exist.
		///     * ColumnName - used if the Field has not been created in Relativity (e.g. all columns on a SQL view or CSV).
		///  Corresponds to ColumnName in RelativityDataSet
		///  The values in ExternalFieldName are NOT validated against current values (Corresponds to columnname value in EDDSDBO)
		public string ExternalFieldName { get; set; }

		/// <summary>
		/// Corresponds to the DisplayName value in EDDSDBO
		/// </summary>
		public string FriendlyName { get; set; }

		/// <summary>
		/// Description of the field, should it exist. Corresponds to the Description value.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// A string appropriate to the field.  Corresponds to the FieldType value.
		/// </summary>
		public string DataType { get; set; }

		/// <summary>
		/// Field category. Corresponds to the FieldCategory value.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// Maximum length of the text field. Corresponds to the TextLength value.
		/// </summary>
		public int Length { get; set; }
	}
}
