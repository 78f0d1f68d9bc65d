/*
 * Mass-process result set returned by a folder move.
 */
using System.Runtime.Serialization;
using Relativity.Services;
using Relativity.Services.Result;

namespace Relativity.Services.Folder
{
	[DataContract]
	public class FolderMoveResultSet : MassProcessResultSetBase
	{
		/// <summary>
		/// The override exists only to mark the base property as data member TotalOperations at
		/// order 10.
		/// </summary>
		[DataMember(Name = "TotalOperations", Order = 10)]
		public override int TotalOperations
	    {
			get; set;
	    }
	}
}
