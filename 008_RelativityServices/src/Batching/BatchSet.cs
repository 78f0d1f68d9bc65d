using System;
using System.Linq;
using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.User;

namespace Relativity.Services.Batching
{
	/// <summary>
	/// Used as a response for retrieval of an object or objects.  Contains basic information about the object as well as all of the properties for that object.
	/// </summary>
	public class BatchSet : BatchSetRef
	{
		/// <summary>
		/// Gets or sets the Auto-Batching settings
		/// </summary>
		public AutoBatchSettings AutoBatchSettings { get; set; }
		/// <summary>
		/// Gets or sets the data source for the batch set
		/// </summary>
		public DataSource DataSource { get; set; }
		/// <summary>
		/// The BatchPrefix preceeds the batch numbering when generating batches from the set.
		/// </summary>
		public string BatchPrefix { get; set; }
		/// <summary>
		/// The BatchUnitField provides the document-level field to prevent splitting batches. For instance, Custodian might be used.
		/// </summary>
		public SecurableField BatchUnitField { get; set; }
		/// <summary>
		/// The FamilyField provides the field to associate a document with its family when creating the batch. For instance, you may want to keep family members together.
		/// </summary>
		public SecurableField FamilyField { get; set; }
		/// <summary>
		/// The ReviewedField allows you to specify where the document has been marked as reviewed within your workspace.
		/// </summary>
		public SecurableField ReviewedField { get; set; }
		/// <summary>
		///  The BatchSize property specifies the maximum number of documents to include in a batch.
		/// </summary>
		public int BatchSize { get; set; }
		/// <summary>
		/// The Keywords associated with the batch set
		/// </summary>
		public string Keywords { get; set; }
		/// <summary>
		/// The note associated with the batch set
		/// </summary>
		public string Notes { get; set; }
		/// <summary>
		/// The boolean value indicating if the product will attempt to convert each document, before batching them
		/// </summary>
		public bool PreconvertDocuments { get; set; }
		/// <summary>
		/// The user who created the batch set
		/// </summary>
		public UserRef CreatedBy { get; set; }
		/// <summary>
		/// The datetime that the batch set was created
		/// </summary>
		public DateTime CreatedOn { get; set; }
		/// <summary>
		/// The user who last modified the batch set
		/// </summary>
		public UserRef LastModifiedBy { get; set; }
		/// <summary>
		/// The datetime that the batch set was last modified.
		/// </summary>
		public DateTime LastModifiedOn { get; set; }
	}
}
