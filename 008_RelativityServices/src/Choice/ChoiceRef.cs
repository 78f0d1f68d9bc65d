using System;
using System.Collections.Generic;
using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Choice
{
		/// <summary>
		/// Used as a reference to Choice. Contains basic information about the Choice.
		/// </summary>
	public class ChoiceRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="ChoiceRef" /> class.
			/// </summary>
		public ChoiceRef()
		{
			// The default and id constructors both start Guids empty, so it can be enumerated
			// without a null check.
			Guids = new List<Guid>(); 
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="ChoiceRef" /> class with a specific artifact id.
			/// </summary>
			/// <param name="artifactID">Desired artifact id</param>
		public ChoiceRef(int artifactID)
		{
			// Guids is filled before the id so this constructor leaves the object in the same
			// shape as the default one.
			Guids = new List<Guid>(); 
			this.ArtifactID = artifactID;
		}
			/// <summary>
			/// Initializes a new instance of the <see cref="ChoiceRef" /> class with a set of specific guids.
			/// </summary>
			/// <param name="guids">Desired artifact GUIDs</param>
		public ChoiceRef(List<Guid> guids)
		{
			// The caller's list is kept as given and may be null; only this constructor can leave
			// Guids null.
			this.Guids = guids;
		}
			/// <summary>
			/// Gets or sets the object ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the Name for the object.
			/// </summary>
		public string Name { get; set; }
			/// <summary>
			/// Gets or sets the artifact GUIDs.
			/// </summary>
		public List<Guid> Guids { get; set; }
	}
}
