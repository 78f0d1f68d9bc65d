/*
 * Marking the attribute with MetadataAttribute lets MEF expose these property values through the
 * ITransferClientMetadata view of an exported client class. AllowMultiple being false permits one
 * such description per class.
 */
namespace Relativity.Transfer
{
	using System;
	using System.ComponentModel.Composition;

	/// <summary>
	/// Describes an exported transfer client to MEF; read back through <see cref="ITransferClientMetadata"/>.
	/// </summary>
	[MetadataAttribute]
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class TransferClientMetadataAttribute : Attribute, ITransferClientMetadata
	{
		public TransferClientAttributes Attributes { get; set; }

		public WellKnownTransferClient Client { get; set; }

		public string Company { get; set; }

		public string Copyright { get; set; }

		public string Description { get; set; }

		public string DisplayName { get; set; }

		/// <summary>
		/// The id is kept as a string here, unlike the Guid Id of TransferClientBase.
		/// </summary>
		public string Id { get; set; }

		public string Name { get; set; }

		public string Version { get; set; }
	}
}
