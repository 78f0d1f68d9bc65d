using System;
using System.Collections.Generic;
using Relativity.Services.Exceptions;
using Relativity.Services;

namespace Relativity.Services.DashboardObject
{
		/// <summary>
		/// Used as a reference to Dashboard. Contains a limited amount of information about the Dashboard.
		/// </summary>
	public class DashboardRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="DashboardRef" /> class.
			/// </summary>
		public DashboardRef()
		{
			// Starts Guids empty; the id and id-plus-name constructors chain here, so they get an
			// empty list too.
			this.Guids = new List<Guid>();
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="DashboardRef" /> class with a specific artifact id
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public DashboardRef(int artifactID) : this()
		{
			// Runs after this() has already created the empty Guids list.
			this.ArtifactID = artifactID;
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="DashboardRef" /> class with a specific artifact id and name.
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
			/// <param name="name">Desired name</param>
		public DashboardRef(int artifactID, string name) : this(artifactID)
		{
			// Chains through the id constructor, so ArtifactID and an empty Guids list are set
			// before Name.
			this.Name = name;
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="DashboardRef" /> class with a set of specific guids.
			/// </summary>
			/// <param name="guids">Desired artifact GUIDs.</param>
		public DashboardRef(List<Guid> guids)
		{
			// Does not chain to this(), so the caller's list is kept as given and may be null.
			this.Guids = guids;
		}
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the Guids for the object.
			/// </summary>
		public List<Guid> Guids { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
	}
}
