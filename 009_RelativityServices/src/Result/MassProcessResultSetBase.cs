using System.Collections.Generic;

namespace Relativity.Services.Result
{
	using System.Net.Http;
	using System.Net.Http.Headers;
	using Relativity.Kepler.Exceptions;

	/// <summary>
	/// Queue Result Set
	/// </summary>
	public class MassProcessResultSetBase
	{
		/// <summary>
		/// Gets or sets the process state.
		/// </summary>
		/// <value>
		/// The process state.
		/// </value>
		public virtual string ProcessState { get; set; }

		/// <summary>
		/// Gets or sets the Total Operations
		/// </summary>
		/// <value>
		/// The Total Operations
		/// </value>
		public virtual int TotalOperations { get; set; }

		/// <summary>
		/// Gets or sets the Operations that have been completed successfully with no errors
		/// </summary>
		/// <value>
		/// The Operations completed
		/// </value>
		public virtual int OperationsCompleted { get; set; }
	}
}
