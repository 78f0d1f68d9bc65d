using System;
using System.Collections.Generic;
using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Agent
{
		/// <summary>
		/// Used as a reference to AgentType. Contains basic information about the object.
		/// </summary>
	public class AgentTypeRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="AgentTypeRef" /> class.
			/// </summary>
		public AgentTypeRef()
		{
			// Starts Guids empty so the default-built reference can be enumerated safely.
			Guids = new List<Guid>(); 
		}

			/// <summary>
			/// Initializes a new instance of the <see cref="AgentTypeRef" /> class with a specific artifact id
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public AgentTypeRef(int artifactID)
		{
			// Same empty-list start as the default constructor, with the id set as well.
			Guids = new List<Guid>(); 
			this.ArtifactID = artifactID;
		}

			/// <summary>
			/// Initializes a new instance of the <see cref="AgentTypeRef" /> class with a set of specific guids
			/// </summary>
			/// <param name="guids">Desired artifact GUIDs</param>
		public AgentTypeRef(List<Guid> guids)
		{
			// The caller's list is used as given, so a null argument leaves Guids null.
			this.Guids = guids;
		}

			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
			/// <summary>
			/// Gets or sets the object ID .
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the artifact GUIDs.
			/// </summary>
		public List<Guid> Guids { get; set; }
	}
}
