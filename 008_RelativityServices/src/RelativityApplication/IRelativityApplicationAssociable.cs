namespace Relativity.Services.RelativityApplication
{
	using System.Collections.Generic;

	/// <summary>
	///     Interface used for objects that can have Relativity applications associated.
	/// </summary>
	public interface IRelativityApplicationAssociable
    {
		/// <summary>
		///     The collection of collection of relativity applications
		/// </summary>
		List<RelativityApplicationRef> RelativityApplications { get; set; }
    }
}
