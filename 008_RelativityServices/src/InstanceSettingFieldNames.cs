using System;

namespace Relativity.Services
{
	/// <summary>
	/// Represents the runtime field names for the InstanceSetting Object.
	/// </summary>
	public class InstanceSettingFieldNames : ArtifactFieldNames
	{
		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.Name.
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.Section.
		/// </summary>
		public const string Section = "Section";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.Machine.
		/// </summary>
		public const string Machine = "Machine";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.ValueType.
		/// </summary>
		public const string ValueType = "ValueType";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.Value.
		/// </summary>
		public const string Value = "Value";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.InitialValue.
		/// </summary>
		public const string InitialValue = "InitialValue";

		/// <summary>
		/// Holds the runtime field name for the InstanceSetting.Description.
		/// </summary>
		public const string Description = "Description";
	}
}
