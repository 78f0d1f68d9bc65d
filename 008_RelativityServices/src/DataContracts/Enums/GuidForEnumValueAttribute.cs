using System;

namespace Relativity.Services.DataContracts.Enums
{
	/// <summary>
	///     Indicate a GuidForEnumValue Attribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class GuidForEnumValueAttribute : System.Attribute
	{
		/// <summary>
		///     Backing field for GuidForEnumValueAttribute
		/// </summary>
		private readonly Guid _guid;

		/// <summary>
		///     Return guid value
		/// </summary>
		public Guid Guid
		{
			// The value is fixed at construction and cannot be changed afterwards.
			get
			{
				return _guid;
			}
		}

		/// <summary>
		///     Create the GuidForEnumValueAttribute
		/// </summary>
		/// <param name="guidStr">Guid string for the enum.</param>
		public GuidForEnumValueAttribute(string guidStr)
		{
			// Parsed when the attribute instance is created, so a malformed or null string throws
			// there and not where the enum is declared.
			_guid = new Guid(guidStr);
		}

		/// <summary>
		///     Create the GuidForEnumValueAttribute
		/// </summary>
		/// <param name="guid">Guid for the enum.</param>
		public GuidForEnumValueAttribute(Guid guid)
		{
			// Stored as given, which also allows Guid.Empty.
			_guid = guid;
		}
	}

	
}
